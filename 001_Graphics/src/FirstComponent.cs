internal struct FirstComponent
{
}
