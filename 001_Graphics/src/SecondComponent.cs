internal struct SecondComponent
{
}
