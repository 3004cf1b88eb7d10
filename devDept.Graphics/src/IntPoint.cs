/*
 * Integer 2D point value type with value equality, a coordinate-mixing hash and a formatted text
 * form.
 */
using System;
using System.Diagnostics;

internal struct IntPoint : IEquatable<IntPoint>
{
	public IntPoint(int x, int y)
	{
		this.X = x;
		this.Y = y;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int X;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Y;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly IntPoint Zero = new IntPoint(0, 0);

	/// <summary>
	/// Empty equals Zero, so an origin point compares equal to Empty.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly IntPoint Empty = Zero;

	public bool Equals(IntPoint other)
	{
		return other.X == this.X && other.Y == this.Y;
	}

	public override bool Equals(object obj)
	{
		if (obj == null)
		{
			return false;
		}
		// The exact type check rejects boxed values of other types before unboxing.
		if (obj.GetType() != typeof(IntPoint))
		{
			return false;
		}
		return this.Equals((IntPoint)obj);
	}

	public override int GetHashCode()
	{
		// Scaling X by 397 separates swapped coordinates: (1,2) hashes to 399, (2,1) to 795.
		return this.X * 397 ^ this.Y;
	}

	public static bool operator ==(IntPoint a, IntPoint b)
	{
		return a.Equals(b);
	}

	public static bool operator !=(IntPoint a, IntPoint b)
	{
		return !a.Equals(b);
	}

	public override string ToString()
	{
		// Fills a looked-up format string with X, then Y.
		return string.Format(ResourceStringLookup.GetString(-393600623), this.X, this.Y);
	}
}
