/*
 * Converts items of ISO type 306_9 or MCType DRILL_INDEX_STEP_CSINK into ptGenericDrill part data,
 * with mask 5/253 and NameGiving set in GetDefaults. GetData prefers a direct property for each
 * value. When that property is not positive, it falls back to a value derived from others,
 * including a cut length computed from the diameter step and SIG.
 */
using System;
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt306_9 : ptGenericDrill
    {
        public short Following { get; set; }

        public float DMMax { get; set; }

        public float DMMin { get; set; }

        public float CWidth { get; set; }

        public float ZNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "306_9" || item.ClassInfo.MCType == "DRILL_INDEX_STEP_CSINK";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 5;
            this.MasksSubNr = 253;
            this.Cutter = false;
            this.NameGiving = true;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Without a positive DC, the diameter is DCX plus twice CHW, so DCX 10 and CHW 0.5
            // give 11.
            this.DMC = item.GetPropertyAsFloat("DC") > 0 ? item.GetPropertyAsFloat("DC") : (item.GetPropertyAsFloat("DCX") + (2 * item.GetPropertyAsFloat("CHW")));
            // Without LU, the length is the radial step over the tangent of half SIG; DC 12, DCN
            // 10 and SIG 90 give 1 / tan(45°) = 1. Without SIG as well, the length is 0.
            this.CLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("SIG") > 0 ? (item.GetPropertyAsFloat("DC") - item.GetPropertyAsFloat("DCN")) / 2 / (float)Math.Tan((item.GetPropertyAsFloat("SIG") / 2) / 180 * Math.PI) : 0;
            this.NeckDia = item.GetPropertyAsFloat("DN");
            this.UseLength = item.GetPropertyAsFloat("LN") > 0 ? item.GetPropertyAsFloat("LN") : new float[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero();
            this.DMConflict = item.GetPropertyAsFloat("DF") > 0 ? item.GetPropertyAsFloat("DF") : (new float[] { item.GetPropertyAsFloat("BDX"), item.GetPropertyAsFloat("DCONMS"), item.GetPropertyAsFloat("DF") }).MaxMulti();
            this.ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : new float[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero();
            // An OAL of 0 falls back to LPR plus LS, so LPR 80 and LS 40 give 120. ZInfluence
            // below likewise falls back from LPR to LTA.
            this.Length = item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LPR") + item.GetPropertyAsFloat("LS");
            this.ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
            // The sign is flipped, so SDL 8 is stored as -8.
            this.ZNose = item.GetPropertyAsFloat("SDL") * -1;
            this.CWidth = item.GetPropertyAsFloat("PHD");
            this.DMMin = item.GetPropertyAsFloat("DCN");
            // A positive NOF supplies both Teeth and Following; otherwise both come from ZEFF, so
            // the two hold the same value.
            this.Teeth = item.GetPropertyAsShort("NOF") > 0 ? item.GetPropertyAsShort("NOF") : item.GetPropertyAsShort("ZEFF");
            // Uses the raw DC and SIG strings, so "12" and "90" give "12 / 90°".
            this.KeyWord = item.GetProperty("DC") + " / " + item.GetProperty("SIG") + "°";
            this.Following = item.GetPropertyAsShort("NOF") > 0 ? item.GetPropertyAsShort("NOF") : item.GetPropertyAsShort("ZEFF");
            this.CenterCut = item.GetProperty("IsCenterCutting") == "1";
            this.Sort = "";
        }
    }
}
