/*
 * Reads solid core drills, matched by ISO 302_7 or an MC type starting with DRILL_SOLID_COR, on
 * top of the generic drill data with sub-mask 61. Lengths come straight from LU and LN, and the
 * neck diameter falls back to DC. Conflict values from the base are replaced only by a positive DF
 * or LBX.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt302_7 : ptGenericDrill
    {
        public float CWidth { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "302_7" || item.ClassInfo.MCType.StartsWith("DRILL_SOLID_COR");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 6;
            this.MasksSubNr = 61;
            this.Cutter = true;
            this.NameGiving = true;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.CLength = item.GetPropertyAsFloat("LU");
            this.UseLength = item.GetPropertyAsFloat("LN");
            // When DN is not positive, the neck diameter is the cutting diameter DC.
            this.NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("DC");

            if (item.GetPropertyAsFloat("DF") > 0)
            {
                this.DMConflict = item.GetPropertyAsFloat("DF");
            }

            if (item.GetPropertyAsFloat("LBX") > 0)
            {
                this.ZConflict = item.GetPropertyAsFloat("LBX");
            }

            this.CWidth = item.GetPropertyAsFloat("DCINTF");
            // Overrides the true default from GetDefaults: any value other than "1", including a
            // missing flag, gives false.
            this.CenterCut = item.GetProperty("IsCenterCutting") == "1";
        }
    }
}
