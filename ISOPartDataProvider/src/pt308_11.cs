/*
 * Fills the insert-mill fields for items of ISO type 308_11, starting from the base fill and
 * overwriting it. GetData may raise the mask sub number from 30 to 33, and a closing block changes
 * DMC and CWidth only in that case.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt308_11 : ptGenericInsertMill
    {
        public float CRadius { get; set; }
        public string U1 { get; set; }
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "308_11";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 30;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // An APMX of exactly twice RE, such as RE 4 with APMX 8, selects 33; the float
            // comparison is exact.
            if(item.GetPropertyAsFloat("APMX") == 2 * item.GetPropertyAsFloat("RE"))
            {
                MasksSubNr = 33;
            }
            DMC = item.GetPropertyAsFloat("DCX");
            // Without a positive RE, the radius is half the gap between DCX and DC: DCX 20 and DC
            // 12 give 4.
            CRadius = item.GetPropertyAsFloat("RE") > 0 ? item.GetPropertyAsFloat("RE") : (item.GetPropertyAsFloat("DCX") - item.GetPropertyAsFloat("DC")) / 2;
            NeckDia = item.GetPropertyAsFloat("BD");
            UseLength = item.GetPropertyAsFloat("LU");
            ZConflict = item.GetPropertyAsFloat("LBX");
            ZNose = item.GetPropertyAsFloat("AZ");
            CWidth = item.GetPropertyAsFloat("DC");
            U1 = item.GetProperty("RMPX");
            // Teeth is 0 only when the base fill found no NOF or CICT count; ZEFP then sets both
            // counts.
            if (Teeth == 0)
            {
                Teeth = Following = item.GetPropertyAsShort("ZEFP");
            }
            KeyWord = item.GetProperty("DC") + " / R" + item.GetProperty("RE");
            // This block runs last, so it replaces the DCX-based DMC and the DC-based CWidth set
            // above. Without a positive DCN, CWidth is DC minus twice CDX; for example, DC 16 and
            // CDX 3 give 10.
            if(MasksSubNr == 33)
            {
                DMC = item.GetPropertyAsFloat("DC");
                CWidth = item.GetPropertyAsFloat("DCN") > 0 ? item.GetPropertyAsFloat("DCN") : item.GetPropertyAsFloat("DC") - 2 * item.GetPropertyAsFloat("CDX");
            }
        }
    }
}
