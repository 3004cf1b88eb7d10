using System.Diagnostics;

namespace LanriNor.Utils
{
    public static class Reflection
    {
        /// <summary>The name of the method that called the caller.</summary>
        public static string GetCallerProcName()
        {
            return new StackFrame(2).GetMethod()?.Name;
        }
    }
}
