/// <summary>
/// The detail an ItemException carries.
/// </summary>
internal sealed class ErrorDetail
{
}
