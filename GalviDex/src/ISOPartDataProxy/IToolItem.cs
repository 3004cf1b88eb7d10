namespace GalviDex.ISOPartDataProxy
{
    /// <summary>
    /// A tool item described by ISO 13399 data: its class info, its properties by symbol and its
    /// attributes. Indexed properties are named NAME_1, NAME_2 ...
    /// </summary>
    public interface IToolItem
    {
        ToolClassInfo ClassInfo { get; }
        string GetProperty(string name);
        string GetProperty(string name, bool throwIfMissing);
        T GetProperty<T>(string name, bool throwIfMissing);
        float GetPropertyAsFloat(string name);
        short GetPropertyAsShort(string name);
        int GetPropertyAsInt(string name);
        bool GetPropertyAsBoolean(string name);
        /// <summary>
        /// The first non-empty of NAME_firstIndex, NAME_firstIndex+1 ...; index 0 is the plain
        /// NAME.
        /// </summary>
        T GetFirstNonEmptyPropertyWithIndex<T>(string name, int firstIndex = 0);
        string GetAttributeValue(string name);
    }
}
