/*
 * Reads tapered countersink drills, matched by MC type DRILL_SOLID_TAPERED_CSUNK or ISO 302_9, on
 * top of the generic drill data. The large diameter DC_2 drives the main diameter, the neck
 * diameter and the keyword. The cone length comes from LU or is computed from the diameter step
 * and point angle, and it also becomes the nose length.
 */
using System;

using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt302_9_t : ptGenericDrill
    {
        public float CWidth { get; set; }

        public float ZNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.MCType == "DRILL_SOLID_TAPERED_CSUNK" || item.ClassInfo.ISOType == "302_9";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 63;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Prefers DC_2, then DCX, as the main diameter; 0f closes the candidate list.
            this.DMC = new[] { item.GetPropertyAsFloat("DC_2"), item.GetPropertyAsFloat("DCX"), 0f }.FirstNonZero();
            // CLength = (DC_2 - DC) / 2 / tan(SIG/2), with degrees converted to radians and
            // rounded to 3 places. For example, (10 - 4)/2 / tan(45°) = 3. Without SIG it is 0.
            this.CLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("SIG") <= 0 ? 0 :
                (float)Math.Round((item.GetPropertyAsFloat("DC_2") - item.GetPropertyAsFloat("DC")) / 2f / (float)Math.Tan(item.GetPropertyAsFloat("SIG") / 360f * Math.PI),
                3);
            this.NeckDia = item.GetPropertyAsFloat("DC_2");
            if (item.GetPropertyAsFloat("DF") > 0)
            {
                this.DMConflict = item.GetPropertyAsFloat("DF");
            }

            if (item.GetPropertyAsFloat("LBX") > 0)
            {
                this.ZConflict = item.GetPropertyAsFloat("LBX");
            }

            // Copied after CLength is final, so ZNose equals LU or the computed cone length;
            // moving this line above the CLength step would copy the base LCF value instead.
            this.ZNose = this.CLength;
            this.CWidth = item.GetFirstNonEmptyPropertyWithIndex<float>("DC", 1);
            this.CenterCut = item.GetProperty("IsCenterCutting") == "1";
            // Built from raw strings, so DC_2 "12" and SIG "90" give "12 / 90°".
            this.KeyWord = item.GetProperty("DC_2") + " / " + item.GetProperty("SIG") + "°";
        }
    }
}
