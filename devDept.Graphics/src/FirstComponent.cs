/// <summary>
/// An empty value type with no fields or members.
/// </summary>
internal struct FirstComponent
{
}
