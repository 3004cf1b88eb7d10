/*
 * Maps fine boring heads, matched by ISO 305_7.11 or MC type ROTATING_BORING_FINE_HEAD, to mask 8.
 * The sub-mask starts at 251 and is switched by the connection data DCONWS and BAWS. The ISO
 * properties are then copied into diameters, lengths, adjustment ranges and the assembly text.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class ptRotating_Boring_fine_head : ptGenericAdapter
    {
        public float UseLength { get; set; }

        public float DMNose { get; set; }

        public float ZMin { get; set; }

        public float ZMax { get; set; }

        public float DMMin { get; set; }

        public float DMMax { get; set; }

        public string KeyWord { get; set; }

        public string How { get; set; }

        public bool AdjZ { get; set; }

        public bool AdjDM { get; set; }

        public bool DMChange { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "305_7.11" || item.ClassInfo.MCType == "ROTATING_BORING_FINE_HEAD";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 8;
            this.MasksSubNr = 251;
            this.Adapter = false;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Order matters here, because the BAWS test runs second and wins. DCONWS 0 with BAWS 5
            // gives 76, DCONWS 0 with BAWS 0 gives 214, and a set DCONWS without BAWS keeps 251.
            if (item.GetPropertyAsFloat("DCONWS") == 0)
                this.MasksSubNr = 214;

            if (item.GetPropertyAsFloat("BAWS") > 0)
                this.MasksSubNr = 76;

            this.DMC = item.GetPropertyAsFloat("BD");
            this.CLength = item.GetPropertyAsFloat("DCONWS");
            this.NeckDia = 0;
            this.UseLength = item.GetPropertyAsFloat("LB");
            this.DMConflict = item.GetPropertyAsFloat("DCONMS");
            this.ZConflict = item.GetPropertyAsFloat("LBX");
            this.Length = item.GetPropertyAsFloat("OAL");

            this.ZInfluence = item.GetPropertyAsFloat("LPR");
            this.AdjZ = item.GetProperty("ADJARP") == "1";
            // ADJRG_MIN is preferred, then LSCNMS, then LSCMS; the maximum has only one fallback,
            // LSCXMS.
            this.ZMin = new[] { item.GetPropertyAsFloat("ADJRG_MIN"), item.GetPropertyAsFloat("LSCNMS"), item.GetPropertyAsFloat("LSCMS") }.FirstNonZero();
            this.ZMax = new[] { item.GetPropertyAsFloat("ADJRG_MAX"), item.GetPropertyAsFloat("LSCXMS") }.FirstNonZero();

            this.DMMin = item.GetPropertyAsFloat("DCN");
            this.DMMax = item.GetPropertyAsFloat("DCX");
            // Both diameter flags are set without reading any property.
            this.AdjDM = true;
            this.DMChange = true;
            // DCN "10" and DCX "50" give "10 - 50".
            this.KeyWord = item.GetProperty("DCN") + " - " + item.GetProperty("DCX");
            // The assembly text is copied unchanged.
            this.How = item.GetProperty("ASSEMBLY_INFO");
        }
    }
}
