using System.IO;

namespace GalviDex.Base
{
    public static class WTDataPaths
    {
        /// <summary>
        /// The program's folder for temporary files; it exists once read.
        /// </summary>
        public static string Temp
        {
            get { return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "GalviDex")).FullName; }
        }
    }
}
