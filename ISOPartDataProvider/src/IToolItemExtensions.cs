namespace ISOPartDataProvider
{
    internal static class IToolItemExtensions
    {
        /// <summary>
        /// Takes an indexable blade's part off an axial length: the blade stands out by LPR less
        /// LATTH. Without both values the length is kept.
        /// </summary>
        public static double RemoveBladeLength(float length, float lpr, float latth)
        {
            return lpr > 0 && latth > 0 ? length - (lpr - latth) : length;
        }
    }
}
