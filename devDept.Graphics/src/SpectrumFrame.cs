/*
 * Groups a frame's float and count fields with a lazily created bin array, and nests a cursor
 * struct that holds two float bounds, an index and a weight.
 */
using System;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;

internal struct SpectrumFrame
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public BoolFlag Anchor;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Peak;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Average;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int SampleCount;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal float[] Bins;

	public float[] GetBins()
	{
		// The first call creates the 1025-element array and stores it in Bins, so later calls
		// return that same array. Because SpectrumFrame is a struct, a copy taken before that
		// first call keeps a null field and creates its own array.
		return Bins ?? (Bins = new float[1025]);
	}

	/// <summary>
	/// The cursor is passed by ref, so anything Reset changes applies to the caller's variable and
	/// not to a copy.
	/// </summary>
	internal void ResetCursor(ref SpectrumFrame.SpectrumCursor cursor)
	{
		cursor.Reset();
	}

	internal struct SpectrumCursor
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public BoolFlag Origin;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public float Left;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public float Right;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public int Index;

		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public float Weight;

		internal void Reset()
		{
		}
	}
}
