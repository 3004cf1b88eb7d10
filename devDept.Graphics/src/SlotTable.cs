/*
 * Keeps slot fields for a table and lazily creates its 1025-element Blocks array the first time
 * GetBlocks is called.
 */
using System.Diagnostics;

internal struct SlotTable
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public Slot First;
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public Slot Second;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	internal Slot[] Blocks;

	public Slot[] GetBlocks()
	{
		// Once created, the same array is returned on every later call, unless Blocks is
		// reassigned directly.
		return this.Blocks ?? (this.Blocks = new Slot[1025]);
	}

	/// <summary>
	/// The group is passed by ref so Release acts on the caller's struct, not a copy.
	/// </summary>
	internal void ResetGroup(ref SlotGroup group)
	{
		group.Release();
	}

	internal struct SlotGroup
	{
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public Slot Head;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public Slot Tail;
		[DebuggerBrowsable(DebuggerBrowsableState.Never)]
		public Slot Pivot;

		internal void Release()
		{
		}
	}
}
