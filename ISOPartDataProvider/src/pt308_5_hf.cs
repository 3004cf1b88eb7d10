/*
 * Fills the insert-mill fields for items that have both ISO type 308_5_HF and MC type
 * MILL_INDEX_HIGH_FEED_HOLE; a match needs both. GetData uses LU, LBX and LPR for the lengths when
 * they are positive and falls back to OAL for each one.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt308_5_hf : ptGenericInsertMill
    {
        public float CMainArc { get; set; }
        public float DMNose { get; set; }
        public string U1 { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "308_5_HF" &&
                   item.ClassInfo.MCType == "MILL_INDEX_HIGH_FEED_HOLE";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 293;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            CMainArc = item.GetPropertyAsFloat("KAPR");
            UseLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("OAL");
            ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL");
            ZNose = item.GetPropertyAsFloat("AZ");
            CWidth = item.GetPropertyAsFloat("DCN");
            // ZEFP fills both counts only when the base fill found neither NOF nor CICT.
            if (Teeth == 0)
            {
                Following = item.GetPropertyAsShort("ZEFP");
                Teeth = item.GetPropertyAsShort("ZEFP");
            }
            // DMNose is always 0 for this type. The edge data goes into CMainArc instead, and the
            // RMPX text goes into U1.
            DMNose = 0;
            U1 = item.GetProperty("RMPX");
        }

    }
}
