/*
 * Converts a drill item of ISO type 306_13 or MCType DRILL_INDEX_ADJUST_STEP into ptGenericDrill
 * part data. GetDefaults sets mask 5/222 and Following 1 after the base defaults. GetData fills
 * diameters and lengths from the item, derives the neck diameter from DC_1 and picks ZInfluence
 * through a four-step fallback.
 */
using System;
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt306_13 : ptGenericDrill
    {
        public short Following { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "306_13" || item.ClassInfo.MCType == "DRILL_INDEX_ADJUST_STEP";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 5;
            this.MasksSubNr = 222;
            this.Cutter = false;
            this.Following = 1;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.DMC = item.GetPropertyAsFloat("DC_1");
            // The neck diameter is 90 percent of DC_1, so DC_1 10 gives 9. The double product is
            // narrowed to float.
            this.NeckDia = Convert.ToSingle(0.9 * item.GetPropertyAsFloat("DC_1"));
            this.ZConflict = new float[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero();
            this.UseLength = new float[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero();
            this.CLength = item.GetPropertyAsFloat("PL");
            this.Teeth = item.GetPropertyAsShort("ZEFF");
            this.DMConflict = new float[] { item.GetPropertyAsFloat("BDX"), item.GetPropertyAsFloat("DCONMS"), item.GetPropertyAsFloat("DF") }.MaxMulti();
            // The first branch needs OAL nonzero and equal to LPR, then subtracts LS: OAL 100, LPR
            // 100 and LS 40 give 60. The later branches test whether the raw LPR, OAL and LS
            // strings are non-empty rather than their numbers. LTA plus PL is used only when none
            // of the earlier branches apply.
            if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
            {
                this.ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty("LPR")))
            {
                this.ZInfluence = item.GetPropertyAsFloat("LPR");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty("OAL")) && !string.IsNullOrEmpty(item.GetProperty("LS")))
            {
                this.ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            }
            else
            {
                this.ZInfluence = item.GetPropertyAsFloat("LTA") + item.GetPropertyAsFloat("PL");
            }
        }
    }
}
