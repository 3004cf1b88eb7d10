/*
 * Reads bit fields of a requested width, most significant bit first, from a byte list, keeping the
 * current byte and the bit offset within it between calls.
 */
using System.Collections.Generic;
using System;
internal sealed class BitReader
{
    private readonly System.Collections.Generic.IReadOnlyList<byte> bytes;
    private int bitOffset;
    private int byteIndex;
    public BitReader(System.Collections.Generic.IReadOnlyList<byte> source) {
        bytes = source ?? throw new ArgumentNullException(ResourceStringLookup.GetString(-393601266));
    }
    public int ReadBits(int count) {
        // The bytes touched are the ceiling of (count + bitOffset) / 8; for example, offset 3 and
        // count 7 span 2 bytes.
        int remainder = (count + bitOffset) % 8;
        int byteCount = (count + bitOffset) / 8;
        if (remainder != 0) {
            byteCount++;
        }
        int value = 0;
        for (int i = 0; i < byteCount; i++) {
            if (i > 0) {
                byteIndex++;
            }
            if (byteIndex >= bytes.Count) {
               throw new InvalidOperationException(string.Format(ResourceStringLookup.GetString(-393601263), i));
            }
            value <<= 8;
            value |= bytes[byteIndex];
        }
        // If the last byte is only partly read, byteIndex stays on it and its unread low bits are
        // shifted off; otherwise the index moves past it.
        if (remainder > 0) {
            value = value >> 8 - remainder;
        } else {
            byteIndex++;
        }
        int unusedBits = 32 - count;
        // Keeps the low count bits, which drops the bits before bitOffset.
        value = (int)((uint)value & (uint.MaxValue >> unusedBits));
        bitOffset = remainder;
        return value;
    }
}
