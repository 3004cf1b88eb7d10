/*
 * Holds four ints in a sequential layout with 4-byte packing, in declaration order, and hides all
 * four fields from the debugger's view.
 */
using System.Runtime.InteropServices;
using System.Diagnostics;
[StructLayout(LayoutKind.Sequential, Pack = 4)]
internal struct QuadInt
{
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int FirstValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int SecondValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int ThirdValue;
    [DebuggerBrowsable(DebuggerBrowsableState.Never)]
    public int FourthValue;
    /// <summary>
    /// Assigns each argument to the field in the same position.
    /// </summary>
    public QuadInt(int first, int second, int third, int fourth) {
        FirstValue = first;
        SecondValue = second;
        ThirdValue = third;
        FourthValue = fourth;
     }
 }
