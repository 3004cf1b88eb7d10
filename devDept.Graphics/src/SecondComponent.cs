/// <summary>
/// An empty value type, declaring no fields or members.
/// </summary>
internal struct SecondComponent
{
}
