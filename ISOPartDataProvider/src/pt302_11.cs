/*
 * Fills drill data for center drills, matched by ISO type 302_11 or by an MC type starting with
 * DRILL_SOLID_CENTER. After the generic drill reading, it zeroes the length and conflict values
 * the base derived and adds countersink geometry. It then classifies the design from the radius
 * and angle properties.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt302_11 : ptGenericDrill
    {
        public float CRadius { get; set; }

        public float CMainArc { get; set; }

        public float CFreeArc { get; set; }

        public float ZNose { get; set; }

        public float DMNose { get; set; }

        public float DMMin { get; set; }

        public float DMMax { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "302_11" || item.ClassInfo.MCType.StartsWith("DRILL_SOLID_CENTER");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 65;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.CRadius = item.GetPropertyAsFloat("RCSK");
            this.CMainArc = item.GetPropertyAsFloat("STA_2") > 0 ? item.GetPropertyAsFloat("STA_2") : item.GetPropertyAsFloat("PNA");
            this.ZNose = item.GetPropertyAsFloat("SDL");
            // The base set these from LCF, from the larger of DCON and DCONMS, and from OAL minus
            // LS; center drills report all three as 0.
            this.UseLength = 0;
            this.DMConflict = 0;
            this.ZConflict = 0;
            // The free angle is SIGCSK when positive; otherwise it is 60 when there is no radius
            // RCSK, and 0 for a radiused form.
            this.CFreeArc = item.GetPropertyAsFloat("SIGCSK") > 0 ? item.GetPropertyAsFloat("SIGCSK") :
                item.GetPropertyAsFloat("RCSK") == 0 ? 60 : 0;

            this.DMNose = item.GetPropertyAsFloat("DCONMS");
            this.DMMin = item.GetPropertyAsFloat("DCINTF");
            this.DMMax = item.GetPropertyAsFloat("SD");

            // Radius wins over angle: RCSK 2 gives Form R even with PNA set, RCSK 0 with PNA 60
            // gives Form B, and neither gives Form A.
            this.Design = item.GetPropertyAsFloat("RCSK") > 0 ? "Form R" : item.GetPropertyAsFloat("STA_2") > 0 || item.GetPropertyAsFloat("PNA") > 0 ? "Form B" : "Form A";
        }
    }
}
