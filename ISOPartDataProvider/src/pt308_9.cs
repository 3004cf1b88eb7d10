/*
 * Fills the insert-mill fields for ISO types 308_9 and 308_10 and for the MILL_INDEX_FULL_SLOT and
 * MILL_INDEX_HALF_SLOT MC types. GetData chooses sub number 259 over 32 by comparing DC minus
 * twice CDX with DHUB. It then fills every field, using fallbacks when the preferred value is not
 * positive. In the 259 case, a final block clears the conflict and use-length values and moves
 * DHUB into NeckDia.
 */
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt308_9 : ptGenericInsertMill
    {
        public short Following { get; set; }
        public float CWidth { get; set; }
        public float DMConflict { get; set; }
        public float ZNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "308_9" ||
                   item.ClassInfo.ISOType == "308_10" ||
                   item.ClassInfo.MCType == "MILL_INDEX_FULL_SLOT" ||
                   item.ClassInfo.MCType == "MILL_INDEX_HALF_SLOT";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 3;
            MasksSubNr = 32;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // DC minus twice CDX being greater than DHUB selects 259: DC 100, CDX 20 and DHUB 50
            // give 60, which is greater than 50.
            if(item.GetPropertyAsFloat("DC") - 2 * item.GetPropertyAsFloat("CDX") > item.GetPropertyAsFloat("DHUB"))
            {
                MasksSubNr = 259;
            }
            DMC = item.GetPropertyAsFloat("DC");
            // CW, LU, LPR and LBX are each used only when positive; otherwise CWN or OAL stands
            // in.
            CLength = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWN");
            NeckDia = item.GetPropertyAsFloat("BD");
            UseLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("CWN");
            Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL");
            ZNose = item.GetPropertyAsFloat("AZ");
            CWidth = item.GetPropertyAsFloat("DCN") > 0 ? item.GetPropertyAsFloat("DCN") : item.GetPropertyAsFloat("DC") - 2 * item.GetPropertyAsFloat("CDX");
            DMConflict = item.GetPropertyAsFloat("DHUB");
            ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("CWN");
            // Following prefers a positive CICT and Teeth prefers a positive ZEFP; both fall back
            // to NOF.
            Following = item.GetPropertyAsShort("CICT") > 0 ? item.GetPropertyAsShort("CICT") : item.GetPropertyAsShort("NOF");
            Teeth = item.GetPropertyAsShort("ZEFP") > 0 ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            // This block runs after every other assignment, so in the 259 case its values override
            // them.
            if(MasksSubNr == 259)
            {
                UseLength = 0;
                DMConflict = 0;
                ZConflict = 0;
                NeckDia = item.GetPropertyAsFloat("DHUB");
            }
        }
    }
}
