/*
 * Maps MILL_INDEX_PLUNGE_MILL items onto the insert-mill fields. GetData first overwrites the base
 * lengths, diameters and counts with plunge-specific fallbacks. It then chooses the sub number
 * from SC and KAPR: SC "S" gives 3 or 2, SC "R" gives 4, and any other SC with KAPR above 90 gives
 * 9. The remaining items keep the earlier value, which is 289 from GetDefaults. The SC branches
 * return early, so no later branch sees those items.
 */
using ISOPartDataProvider.Extensions;
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptMill_Index_Plunge_Mill : ptGenericInsertMill
    {
        public float CMainArc { get; set; }
        public float DMNose { get; set; }
        public float CRadius { get; set; }
        public float CFreeArc { get; set; }
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.MCType == "MILL_INDEX_PLUNGE_MILL";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 1;
            MasksSubNr = 289;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // Each of these fields takes the FirstNonZero result over its list, in the order
            // shown; for ZConflict, LBX comes first, then LH, LUX, LU and LF.
            UseLength = new float[] { item.GetPropertyAsFloat("LH"), item.GetPropertyAsFloat("LU"), item.GetPropertyAsFloat("LF") }.FirstNonZero();
            ZConflict = new float[] { item.GetPropertyAsFloat("LBX"), item.GetPropertyAsFloat("LH"), item.GetPropertyAsFloat("LUX"), item.GetPropertyAsFloat("LU"), item.GetPropertyAsFloat("LF") }.FirstNonZero();
            CMainArc = item.GetPropertyAsFloat("KAPR");
            // OAL 100, LPR 100 and LS 40 give 60; when OAL is 0 or differs from LPR, LPR is used
            // as it is.
            ZInfluence = item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR") ? item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS") : item.GetPropertyAsFloat("LPR");
            DMConflict = System.Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            if (item.GetPropertyAsFloat("AZ") > 0)
            {
                ZNose = item.GetPropertyAsFloat("AZ");
            }
            if(item.GetPropertyAsFloat("DCN") > 0)
            {
                CWidth = item.GetPropertyAsFloat("DCN");
            }
            if(Teeth == 0)
            {
                Following = item.GetPropertyAsShort("ZEFP");
                Teeth = item.GetPropertyAsShort("ZEFP");
            }
            if (item.GetProperty("SC") == "S")
            {
                // A KAPR of exactly 90 gives 3 with the main angle cleared. Any other angle gives
                // 2, with CFreeArc set to 90 plus KAPR; for example, KAPR 45 gives 135.
                if (item.GetPropertyAsFloat("KAPR") == 90)
                {
                    MasksSubNr = 3;
                    CMainArc = 0;
                    return;
                }
                else
                {
                    MasksSubNr = 2;
                    CWidth = 0;
                    DMNose = item.GetPropertyAsFloat("DCX");
                    CFreeArc = 90 + item.GetPropertyAsFloat("KAPR");
                    ZNose = 0;
                    return;
                }
            }
            if(item.GetProperty("SC") == "R")
            {
                MasksSubNr = 4;
                CMainArc = 0;
                CRadius = item.GetPropertyAsFloat("PRFRAD");
                // A positive AZ wins; otherwise ZNose is tan(RMPX in degrees)·(DCX−DC)/2.
                ZNose = item.GetPropertyAsFloat("AZ") > 0 ? item.GetPropertyAsFloat("AZ") :
                    (float)Math.Tan(item.GetPropertyAsFloat("RMPX") * Math.PI / 180) * (item.GetPropertyAsFloat("DCX") - item.GetPropertyAsFloat("DC")) / 2;
                return;
            }
            // This is reached only when SC is neither "S" nor "R".
            if(item.GetPropertyAsFloat("KAPR") > 90)
            {
                MasksSubNr = 9;
                // DMNose is DC minus twice APMX divided by tan(180−KAPR): KAPR 135, DC 40 and APMX
                // 5 give 40 − 10/1 = 30. A DC of 0 or less gives 0.
                DMNose = item.GetPropertyAsFloat("DC") > 0 ?
                    item.GetPropertyAsFloat("DC") - 2 * item.GetPropertyAsFloat("APMX") / (float)Math.Tan((180 - item.GetPropertyAsFloat("KAPR")) * Math.PI / 180) : 0;
            }
        }
    }
}
