/*
 * Stores a bool as a four-byte int, 1 for true and 0 for false, giving it a fixed blittable layout
 * while converting implicitly to and from bool.
 */
using System;

// Blittable Boolean type.
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Size = 4)]
internal struct BoolFlag : IEquatable<BoolFlag>
{
	#region Fields

	[System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
	private readonly int value;

	#endregion


	#region Constructors

	public BoolFlag(bool flag)
	{
		// Storing exactly 1 or 0 lets Equals and GetHashCode work on the raw int.
		value = flag ? 1 : 0;
	}

	#endregion


	#region Methods

	public bool Equals(BoolFlag other)
	{
		return value == other.value;
	}

	public override bool Equals(object obj)
	{
		if (obj == null) return false;
		return ((obj is BoolFlag) && Equals((BoolFlag)obj));
	}

	public override int GetHashCode()
	{
		// The hash is the stored int itself, 0 or 1 for values built from a bool.
		return value;
	}

	#endregion


	#region Operators

	public static bool operator ==(BoolFlag a, BoolFlag b)
	{
		return a.Equals(b);
	}

	public static bool operator !=(BoolFlag a, BoolFlag b)
	{
		return !a.Equals(b);
	}

	public static implicit operator bool(BoolFlag flag)
	{
		// Any nonzero stored value reads as true.
		return flag.value != 0;
	}

	public static implicit operator BoolFlag(bool flag)
	{
		return new BoolFlag(flag);
	}


	#endregion


	#region Overridden Method

	public override string ToString()
	{
		return string.Format("Boolean({0})", value != 0);
	}

	#endregion
}
