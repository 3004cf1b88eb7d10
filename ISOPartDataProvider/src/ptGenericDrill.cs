/*
 * Base record for solid drills. It matches the center, chamfer, deep-hole, step-countersink and
 * counterbore families and sets mask 6 with cutter, name-giving, center-cut and wear-part
 * defaults. It reads the common ISO properties into diameters, lengths, conflict zone, adjustment
 * range and sort text. The drill subclasses call base.GetDefaults and base.GetData first and then
 * overwrite single fields, so a value set here stays unless a subclass assigns it again.
 */
using System;

using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class ptGenericDrill : ISOPartDataBase
    {
        public bool Cutter { get; set; }

        public bool NameGiving { get; set; }

        public short WearPart { get; set; }

        public float DMC { get; set; }

        public float CLength { get; set; }

        public float Length { get; set; }

        public float ZInfluence { get; set; }

        public string KeyWord { get; set; }

        public short Teeth { get; set; }

        public float NeckDia { get; set; }

        public float UseLength { get; set; }

        public float ZConflict { get; set; }

        public bool CenterCut { get; set; }

        public float CArc { get; set; }

        public float DMConflict { get; set; }

        public bool AdjZ { get; set; }

        public float ZMin { get; set; }

        public float ZMax { get; set; }

        /// <summary>
        /// Matches by MC type prefix or exact ISO type; center drills of type 302_11 also pass the
        /// test in pt302_11.
        /// </summary>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.MCType.StartsWith("DRILL_SOLID_CENTER_") ||
                   item.ClassInfo.ISOType == "302_11" || // center drill
                   item.ClassInfo.MCType.StartsWith("DRILL_SOLID_CHAMFER") ||
                   item.ClassInfo.MCType.StartsWith("DRILL_SOLID_DEEP_HOLE") ||
                   item.ClassInfo.ISOType == "302_5_DH" || // deep drill
                   item.ClassInfo.MCType.StartsWith("DRILL_SOLID_STEP_CSUNK") ||
                   item.ClassInfo.ISOType == "302_9" || // conical spotface drill  / drill with step
                   item.ClassInfo.MCType.StartsWith("DRILL_SOLID_CBORE") ||
                   item.ClassInfo.ISOType == "302_8"; // counterbore
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MaskNr = 6;
            this.CenterCut = true;
            this.Cutter = true;
            this.NameGiving = true;
            this.WearPart = 1;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.DMC = item.GetPropertyAsFloat("DC");
            this.UseLength = item.GetPropertyAsFloat("LCF");
            this.CLength = item.GetPropertyAsFloat("LCF");
            this.Length = item.GetPropertyAsFloat("OAL");

            // There are three cases. When OAL equals LPR the projection spans the whole tool, so
            // the shank length LS is subtracted: OAL 100, LPR 100 and LS 40 give 60. Otherwise any
            // non-empty LPR text is used as is, even "0". Without LPR, the value is LTA plus PL.
            if (item.GetPropertyAsFloat("OAL") != 0 &&
                    item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
            {
                ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty("LPR")))
            {
                ZInfluence = item.GetPropertyAsFloat("LPR");
            }
            else
            {
                ZInfluence = item.GetPropertyAsFloat("LTA") + item.GetPropertyAsFloat("PL");
            }

            this.CArc = item.GetPropertyAsFloat("SIG");
            // OAL 100 and LS 40 give 60; subclasses replace this value when LBX is positive, or
            // set it to 0.
            this.ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            this.KeyWord = item.GetProperty("DC");
            this.Teeth = item.GetPropertyAsShort("NOF");
            // The larger of the two shank diameters; both being 0 gives 0.
            this.DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));

            // The drill counts as adjustable only when ADJBY is exactly "1".
            this.AdjZ = item.GetProperty("ADJBY") == "1";
            this.ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            this.ZMax = item.GetPropertyAsFloat("ADJRG_MAX");

            // Raw GRADE and COATN joined by " / "; when both are empty, only " / " remains.
            this.Sort = item.GetProperty("GRADE") + " / " + item.GetProperty("COATN");
        }
    }
}
