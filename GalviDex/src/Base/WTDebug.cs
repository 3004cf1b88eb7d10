using System;
using System.Diagnostics;
using System.Linq;

namespace GalviDex.Base
{
    public static class WTDebug
    {
        /// <summary>
        /// The messages of an exception and of all its inner exceptions, one per line.
        /// </summary>
        public static string MessagesChainAsString(Exception e)
        {
            var messages = new System.Collections.Generic.List<string>();
            for (var x = e; x != null; x = x.InnerException)
                messages.Add(x.Message);
            return string.Join(Environment.NewLine, messages);
        }

        /// <summary>
        /// The calling methods, innermost first, at most depth of them.
        /// </summary>
        public static string CallChainToString(int depth)
        {
            return string.Join(" <- ", new StackTrace(1).GetFrames().Take(depth)
                .Select(f => f.GetMethod()).Select(m => m?.DeclaringType?.Name + "." + m?.Name));
        }

        public static void Exception2Console(Exception e, bool withStackTrace = false)
        {
            Console.Error.WriteLine(MessagesChainAsString(e));
            if (withStackTrace)
                Console.Error.WriteLine(e.StackTrace);
        }
    }
}
