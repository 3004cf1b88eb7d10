/*
 * Holds a private copy of a byte range that no caller can change. Each constructor copies its
 * input, and GetBytes hands out a fresh copy.
 */
using System;

internal sealed class ImmutableBytes : ByteSourceBase
{
    private readonly byte[] bytes;

    public ImmutableBytes(byte[] source)
    {
        if (source == null)
        {
            throw new ArgumentNullException(ResourceStringLookup.GetString(-393582555));
        }
        // Cloning means later writes to the caller's array leave this copy unchanged.
        this.bytes = (byte[])source.Clone();
    }

    public ImmutableBytes(byte[] source, int offset, int count)
    {
        if (source == null)
        {
            throw new ArgumentNullException(ResourceStringLookup.GetString(-393582552));
        }
        if (offset < 0 || offset > source.Length)
        {
            throw new ArgumentOutOfRangeException(ResourceStringLookup.GetString(-393582541));
        }
        // For a source of length 5, offset 2 with count 3 passes (2+3=5), but offset 3 with count
        // 3 throws (6>5).
        if (count < 0 || offset + count > source.Length)
        {
            throw new ArgumentOutOfRangeException(ResourceStringLookup.GetString(-393582586));
        }
        this.bytes = new byte[count];
        Array.Copy(source, offset, bytes, 0, count);
    }

    public byte[] GetBytes()
    {
        // Callers get a new array each time, so changing it cannot alter the stored bytes.
        return (byte[])bytes.Clone();
    }
}
