using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Common "Basic Module" data for all item types.
    /// Always named "ISOPartDataXXX", where XXX is the name of the data for the respective module.
    /// </summary>
    public class ISOPartDataBase : ISOPartDataLoose
    {
        #region Overrides
        /// <summary>
        /// Never matches, so this base is only reached through subclasses that override this
        /// method.
        /// </summary>
        public override bool IsMatchingType(IToolItem item)
        {
            return false;
        }
        #endregion
    }
}
