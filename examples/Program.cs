using System;

namespace Examples
{
    /// <summary>
    /// The host's part for the libraries: `Examples graphics`, `Examples isopart ITEM.txt`.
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
                case "isopart" when args.Length > 1:
                    IsoPartExample.Run(args[1]);
                    return 0;
                default:
                    Console.Error.WriteLine("usage: Examples graphics | isopart ITEM.txt");
                    return 2;
            }
        }
    }
}
