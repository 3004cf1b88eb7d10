namespace GalviDex.ISOPartDataProxy
{
    /// <summary>
    /// Template data a plug-in class fills for the tool items it accepts.
    /// </summary>
    public interface IPartData
    {
        int InheritanceLevel { get; }
        bool IsMatchingType(IToolItem item);
        void GetDefaults();
        void GetData(IToolItem item);
    }
}
