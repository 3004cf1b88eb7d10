namespace GalviDex.Base
{
    public static class WTApplication
    {
        /// <summary>
        /// The program's default data provider; the program sets it.
        /// </summary>
        public static WTDataProvider WTDP { get; set; }
    }
}
