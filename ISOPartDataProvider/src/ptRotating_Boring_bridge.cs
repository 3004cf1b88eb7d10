/*
 * Maps rotating boring bridges, matched by ISO 305_5.3 or MC type ROTATING_BORING_BRIDGE, to mask
 * 8, sub-mask 74 with Adapter cleared. GetData copies ISO properties one to one into body
 * diameter, clamp length, use length, conflict zone, Z influence and adjustment range. It also
 * marks the diameter as adjustable over the range DCN to DCX.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class ptRotating_Boring_bridge : ptGenericAdapter
    {
        public float UseLength { get; set; }

        public float DMNose { get; set; }

        public float ZMin { get; set; }

        public float ZMax { get; set; }

        public float DMMin { get; set; }

        public float DMMax { get; set; }

        public string KeyWord { get; set; }

        public bool AdjZ { get; set; }

        public bool AdjDM { get; set; }

        public bool DMChange { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "305_5.3" || item.ClassInfo.MCType == "ROTATING_BORING_BRIDGE";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 8;
            this.MasksSubNr = 74;
            this.Adapter = false;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.DMC = item.GetPropertyAsFloat("BD");
            this.CLength = item.GetPropertyAsFloat("DCONMS");
            this.UseLength = item.GetPropertyAsFloat("LB");
            // The second body diameter and length, BD_2 and LB_2, feed the conflict zone.
            this.DMConflict = item.GetPropertyAsFloat("BD_2");
            this.ZConflict = item.GetPropertyAsFloat("LB_2");

            this.ZInfluence = item.GetPropertyAsFloat("BH");
            this.AdjZ = item.GetProperty("ADJARP") == "1";
            this.ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            this.ZMax = item.GetPropertyAsFloat("ADJRG_MAX");

            this.DMMin = item.GetPropertyAsFloat("DCN");
            this.DMMax = item.GetPropertyAsFloat("DCX");
            // Both diameter flags are set without reading any property.
            this.AdjDM = true;
            this.DMChange = true;
            // The keyword holds only the minimum diameter DCN, as raw text.
            this.KeyWord = item.GetProperty("DCN");
        }
    }
}
