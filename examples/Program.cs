using System;

namespace Examples
{
    /// <summary>
    /// The host's part for the libraries: `Examples graphics`, `Examples isopart ITEM.txt`, `Examples data DATABASE QUERY`.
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
                case "data" when args.Length > 2:
                    DataExample.Run(args[1], args[2]);
                    return 0;
                case "isopart" when args.Length > 1:
                    IsoPartExample.Run(args[1]);
                    return 0;
                default:
                    Console.Error.WriteLine("usage: Examples graphics | isopart ITEM.txt | data DATABASE QUERY");
                    return 2;
            }
        }
    }
}
