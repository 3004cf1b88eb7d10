/*
 * Fills the insert-mill fields for the 308_5 and MILL_INDEX_FACE_MILL items whose SC is "R", with
 * a default sub number of 30.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt308_5_R : ptGenericInsertMill
    {
        public float CRadius { get; set; }
        public override bool IsMatchingType(IToolItem item)
        {
            return ((item.ClassInfo.ISOType == "308_5" && item.ClassInfo.MCType != "MILL_INDEX_PLUNGE_MILL") ||
                    item.ClassInfo.MCType == "MILL_INDEX_FACE_MILL") &&
                    item.GetProperty("SC") == "R";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 30;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            DMC = item.GetPropertyAsFloat("DCX");
            // CRadius is taken from APMX here, not from RE.
            CRadius = item.GetPropertyAsFloat("APMX");
            // ZNose is tan(RMPX in degrees) times DC·0.9 rounded to two places; for example, DC 50
            // gives 45 as the second factor.
            ZNose = (float)System.Math.Tan(item.GetPropertyAsFloat("RMPX") * System.Math.PI / 180) * (float)System.Math.Round(item.GetPropertyAsFloat("DC") * 0.9, 2);
        }
    }
}
