using System;
using System.Diagnostics;

namespace GalviDex.Base
{
    public static class AppLauncher
    {
        /// <summary>
        /// Opens the file with the application the system associates with it. On Unix that is the
        /// desktop's xdg-open, since Mono's shell execute refuses a file that is not executable.
        /// </summary>
        public static void Launch(string path)
        {
            Process.Start(Environment.OSVersion.Platform == PlatformID.Unix
                ? new ProcessStartInfo("xdg-open", "\"" + path + "\"") { UseShellExecute = false }
                : new ProcessStartInfo(path) { UseShellExecute = true });
        }
    }
}
