/*
 * Fills the insert-mill fields for ISO type 308_13 or the MILL_INDEX_SAW_BLADE MC type, using the
 * fixed sub number 259 and taking width and lengths from the hub and CW properties.
 */
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt308_13 : ptGenericInsertMill
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "308_13" ||
                   item.ClassInfo.MCType == "MILL_INDEX_SAW_BLADE";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 259;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            CWidth = item.GetPropertyAsFloat("DHUB");
            CLength = item.GetPropertyAsFloat("CW");
            // The base fill sets these three fields from DHUB and OAL; clearing them here means
            // none of those values carries over for this type.
            DMConflict = 0;
            ZConflict = 0;
            UseLength = 0;
            // Length is the MaxMulti result over OAL, THUB and CW.
            Length = new float[] { item.GetPropertyAsFloat("OAL"), item.GetPropertyAsFloat("THUB"), item.GetPropertyAsFloat("CW") }.MaxMulti();
        }
    }
}
