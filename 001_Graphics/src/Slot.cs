internal struct Slot
{
}
