using System.Diagnostics;
using System.Runtime.CompilerServices;

namespace LanriNor.Utils
{
    public static class Reflection
    {
        /// <summary>The name of the method that calls this one.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetCallerProcName()
        {
            return new StackFrame(1).GetMethod()?.Name;
        }
    }
}
