/*
 * Fills the insert-mill fields for ISO type 308_6 with sub number 29, overwriting the base lengths
 * with LU and LBX exactly as given, even when they are 0.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt308_6 : ptGenericInsertMill
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "308_6";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 29;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            UseLength = item.GetPropertyAsFloat("LU");
            ZConflict = item.GetPropertyAsFloat("LBX");
            // A missing or non-positive AZ leaves ZNose at the value it had before GetData ran.
            if(item.GetPropertyAsFloat("AZ") > 0)
            {
                ZNose = item.GetPropertyAsFloat("AZ");
            }
            // Without a positive DCN, CWidth is DC·0.9 rounded to two places; for example, DC 50
            // gives 45.
            CWidth = item.GetPropertyAsFloat("DCN") > 0 ? item.GetPropertyAsFloat("DCN") : (float)System.Math.Round(item.GetPropertyAsFloat("DC") * 0.9, 2);
            if (Teeth == 0)
            {
                Teeth = Following = item.GetPropertyAsShort("ZEFP");
            }
        }
    }
}
