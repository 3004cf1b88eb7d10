using System.Diagnostics;

internal static class DebugFlags
{
    /// <summary>
    /// The debug switch: on only while a debugger is attached.
    /// </summary>
    public static bool IsDebuggerAttached()
    {
        return Debugger.IsAttached;
    }
}
