using System;

namespace Examples
{
    /// <summary>
    /// The host's part for the libraries: `Examples graphics`.
    /// </summary>
    internal static class Program
    {
        private static int Main(string[] args)
        {
            switch (args.Length > 0 ? args[0] : "")
            {
                case "graphics":
                    GraphicsExample.Run();
                    return 0;
                default:
                    Console.Error.WriteLine("usage: Examples graphics");
                    return 2;
            }
        }
    }
}
