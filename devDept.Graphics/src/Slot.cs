/// <summary>
/// An empty value type with nothing declared inside.
/// </summary>
internal struct Slot
{
}
