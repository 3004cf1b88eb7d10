/*
 * Fills the insert-mill fields for ISO type 308_5 (excluding plunge mills) or the
 * MILL_INDEX_FACE_MILL MC type, whenever SC is not "R". pt308_5_R uses the same test but requires
 * SC to equal "R", so an item that passes the type part goes to exactly one of the two classes.
 * GetData chooses sub number 31 over the default 28 from the insert geometry.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt308_5 : ptGenericInsertMill
    {
        public float CMainArc { get; set; }
        public float DMNose { get; set; }
        public override bool IsMatchingType(IToolItem item)
        {
            return ((item.ClassInfo.ISOType == "308_5" && item.ClassInfo.MCType != "MILL_INDEX_PLUNGE_MILL") ||
                    item.ClassInfo.MCType == "MILL_INDEX_FACE_MILL") &&
                    item.GetProperty("SC") != "R";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 28;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // The height tan(KAPR)·(DCX−DC)/2 is compared with APMX. KAPR 45, DCX 60 and DC 50
            // give 5, so an APMX of 6 selects 31, while an APMX of 5 keeps the earlier value.
            if (Math.Tan(item.GetPropertyAsFloat("KAPR") * Math.PI / 180) * (item.GetPropertyAsFloat("DCX") - item.GetPropertyAsFloat("DC")) / 2 < item.GetPropertyAsFloat("APMX"))
            {
                MasksSubNr = 31;
            }
            UseLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("OAL");
            ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("OAL");
            CMainArc = item.GetPropertyAsFloat("KAPR");
            DMNose = item.GetPropertyAsFloat("DCX");
            // This is an estimate from KAPR and DC (KAPR 45 with DC 50 gives 2.5); a positive AZ
            // replaces it next.
            ZNose = (float)Math.Tan(item.GetPropertyAsFloat("KAPR")* Math.PI/180) * 0.05f * item.GetPropertyAsFloat("DC");
            if (item.GetPropertyAsFloat("AZ") > 0)
            {
                ZNose = item.GetPropertyAsFloat("AZ");
            }
            if(item.GetPropertyAsFloat("DCN") > 0)
            {
                CWidth = item.GetPropertyAsFloat("DCN");
            }
            // ZEFP is used only when the base fill found no NOF or CICT count.
            if (Teeth == 0)
            {
                Following = item.GetPropertyAsShort("ZEFP");
                Teeth = item.GetPropertyAsShort("ZEFP");
            }
        }
    }

}
