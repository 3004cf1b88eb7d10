namespace GalviDex.ISOPartDataProxy
{
    /// <summary>
    /// The classes a tool item belongs to; a class it lacks reads as empty.
    /// </summary>
    public class ToolClassInfo
    {
        public ToolClassInfo(string isoType, string mcType, string gtcType = null, string isoClass = null)
        {
            ISOType = isoType ?? "";
            MCType = mcType ?? "";
            GTCType = gtcType ?? "";
            ISOClass = isoClass ?? "";
        }

        public string ISOType { get; }
        public string MCType { get; }
        public string GTCType { get; }
        public string ISOClass { get; }
    }
}
