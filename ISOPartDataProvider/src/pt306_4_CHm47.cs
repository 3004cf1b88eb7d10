/*
 * Builds ptGenericDrill part data for items of ISO type 306_4_CH or MCType DRILL_INDEX_CHAMFER.
 * GetDefaults sets mask 5 with sub-number 47. GetData may switch the sub-number to 48 or 247 based
 * on the item's angles, then branches on that sub-number at its end to overwrite fields. The
 * sub-number decision must therefore come before the final two blocks.
 */
using System;
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;


namespace ISOPartDataProvider
{
    internal class pt306_4_CHm47 : ptGenericDrill
    {
        public short Following { get; set; }

        public float ZNose { get; set; }

        public float CFreeArc { get; set; }

        public float CWidth { get; set; }

        public float DMMin { get; set; }

        public float DMMax { get; set; }

        public float DMNose { get; set; }

        public float CMainArc { get; set; }

        public bool Standard { get; set; }

        public bool MultiC { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "306_4_CH" || item.ClassInfo.MCType == "DRILL_INDEX_CHAMFER";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 5;
            this.MasksSubNr = 47;
            this.Cutter = false;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // The two checks run in order, and the second wins. STA_3 10 with SIG 118 and STA_2 5
            // gives 48, but SIG or STA_2 at 0 gives 247 even when STA_3 is positive. If neither
            // fires, the sub-number keeps whatever GetDefaults set.
            if (item.GetPropertyAsFloat("STA_3") > 0)
                this.MasksSubNr = 48;
            if (item.GetPropertyAsFloat("SIG") == 0 || item.GetPropertyAsFloat("STA_2") == 0)
                this.MasksSubNr = 247;
            
            this.DMC = Math.Max(item.GetPropertyAsFloat("DC"), item.GetPropertyAsFloat("DCN"));
            this.CLength = item.GetPropertyAsFloat("LU");
            // The 180 fallback applies when SIG is not positive. When SIG is exactly 0, the 247
            // block below resets CArc to 0 anyway.
            this.CArc = item.GetPropertyAsFloat("SIG") > 0 ? item.GetPropertyAsFloat("SIG") : 180;
            this.NeckDia = item.GetPropertyAsFloat("DN");
            this.UseLength = item.GetPropertyAsFloat("LN");
            // A positive DF is taken as the conflict diameter. Otherwise the MaxMulti result over
            // BDX and DCONMS is used, and DF is not among those candidates.
            this.DMConflict = item.GetPropertyAsFloat("DF") > 0 ? item.GetPropertyAsFloat("DF") : new float[] { item.GetPropertyAsFloat("BDX"), item.GetPropertyAsFloat("DCONMS") }.MaxMulti();
            this.ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : new float[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LPR") }.AvgNonZero();
            this.ZInfluence = item.GetPropertyAsFloat("LPR");
            this.ZNose = item.GetPropertyAsFloat("SDL");
            this.CFreeArc = item.GetPropertyAsFloat("STA_2") > 0 ? item.GetPropertyAsFloat("STA_2") : item.GetPropertyAsFloat("STA");
            this.DMNose = item.GetPropertyAsFloat("DC_2") > 0 ? item.GetPropertyAsFloat("DC_2") : item.GetPropertyAsFloat("DCX");
            this.CWidth = item.GetPropertyAsFloat("DCN");
            this.DMMax = item.GetPropertyAsFloat("DCX");
            // Standard becomes true for any STANDARD value other than "1", including an empty one.
            this.Standard = item.GetProperty("STANDARD") != "1" ? true : false;
            this.KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("SDL") + " / " + item.GetProperty("DC_2");
            this.Teeth = item.GetPropertyAsShort("ZEFF");
            this.Following = item.GetPropertyAsShort("CICT") > 0 ? item.GetPropertyAsShort("CICT") : item.GetPropertyAsShort("CICT_1");
            this.CenterCut = item.GetProperty("IsCenterCutting") == "1";
            this.Sort = "";

            // These blocks run after the general assignments so that their values replace the
            // NeckDia, CArc, CWidth and Standard set above.
            if (this.MasksSubNr == 48)
            {
                this.NeckDia = item.GetPropertyAsFloat("DC_3");
                this.CMainArc = item.GetPropertyAsFloat("STA_3");
            }
            if (this.MasksSubNr == 247)
            {
                this.CArc = 0;
                this.CWidth = 0;
                this.DMMin = item.GetPropertyAsFloat("DCN");
                this.MultiC = true;
                this.Standard = false;
            }
        }
    }
}
