using System;
using System.Diagnostics;

internal struct IntPoint : IEquatable<IntPoint>
{
	public IntPoint(int a, int b)
	{
		this.X = a;
		this.Y = b;
	}

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int X;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Y;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly IntPoint Zero = new IntPoint(0, 0);

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public static readonly IntPoint Empty = Zero;

	public bool Equals(IntPoint a)
	{
		return a.X == this.X && a.Y == this.Y;
	}

	public override bool Equals(object a)
	{
		if (a == null)
		{
			return false;
		}
		// Only a boxed IntPoint can match; other types return false before the cast.
		if (a.GetType() != typeof(IntPoint))
		{
			return false;
		}
		return this.Equals((IntPoint)a);
	}

	public override int GetHashCode()
	{
		// Scaling X before the XOR keeps swapped pairs apart: (1,2) hashes to 399, (2,1) to 795.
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
		return string.Format(ResourceStringLookup.GetString(-393600623), this.X, this.Y);
	}
}
