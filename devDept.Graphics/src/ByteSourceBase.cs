/// <summary>
/// Base of the byte sources.
/// </summary>
internal abstract class ByteSourceBase
{
}
