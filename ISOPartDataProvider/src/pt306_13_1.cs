/*
 * Reads indexable reverse countersink drills, matched by MC type DRILL_INDEX_REV_CSINK, into mask
 * 5. The sub-mask stays 219 unless the eccentricity or the diameter ratio sends it to 185.
 * Lengths, pilot, body and tooth data then overwrite the generic drill values, and the sort text
 * is cleared.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt306_13_1 : ptGenericDrill
    {
        public float CRadius { get; set; }

        public float CMainArc { get; set; }

        public float CFreeArc { get; set; }

        public float ZNose { get; set; }

        public float DMNose { get; set; }

        public float DMMin { get; set; }

        public float DMMax { get; set; }

        public float CWidth { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.MCType == "DRILL_INDEX_REV_CSINK";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            // Center Cutter, Cutter, NameGiving, Subtool at TD TB
            this.MaskNr = 5;
            this.MasksSubNr = 219;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // && binds tighter than ||, so the result is 185 when ECCENTRICITY is 0, or when DC is
            // positive and BDX/DC is under 0.85. DC 20 with BDX 16 gives a ratio of 0.8, so 185.
            // BDX 18 gives 0.9 and keeps 219 when an eccentricity is set. The DC check keeps a
            // zero divisor out of the ratio.
            if (item.GetPropertyAsFloat("ECCENTRICITY") == 0 || item.GetPropertyAsFloat("DC") > 0 &&
                    item.GetPropertyAsFloat("BDX") / item.GetPropertyAsFloat("DC") < 0.85)
            {
                MasksSubNr = 185;
            }

            this.CLength = item.GetPropertyAsFloat("LU");
            this.NeckDia = item.GetPropertyAsFloat("DN");
            this.UseLength = item.GetPropertyAsFloat("LN");

            if (item.GetPropertyAsFloat("DF") > 0)
            {
                this.DMConflict = item.GetPropertyAsFloat("DF");
            }

            if (item.GetPropertyAsFloat("LBX") > 0)
            {
                this.ZConflict = item.GetPropertyAsFloat("LBX");
            }

            this.ZNose = item.GetPropertyAsFloat("GPL");
            this.DMMin = item.GetPropertyAsFloat("PHD");
            this.CWidth = item.GetPropertyAsFloat("BDX");
            // ZEFF replaces the flute count NOF that the base read.
            this.Teeth = item.GetPropertyAsShort("ZEFF");
            this.CenterCut = item.GetProperty("IsCenterCutting") == "1";

            // Clears the GRADE / COATN text that the base set.
            this.Sort = "";
        }
    }
}
