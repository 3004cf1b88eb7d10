/*
 * Maps collet clamping sleeves and axial adjustment parts to sub-mask 252 with Adapter cleared.
 * Items are matched by ISO 405_12 or 405_9, by GTC type ADPSL, or by two MC types. Diameter and
 * clamp length come straight from BD and DCONWS. Z influence and the adjustment range take the
 * first non-zero of several candidate properties.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class ptCollet_Clamping_Sleeve_405_12 : ptGenericAdapter
    {
        public float DMNose { get; set; }

        public float ZMin { get; set; }

        public float ZMax { get; set; }

        public bool AdjZ { get; set; }
        public string KeyWord { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "405_12" || item.ClassInfo.ISOType == "405_9" ||
                   item.ClassInfo.GTCType == "ADPSL" || item.ClassInfo.MCType == "COLLET_CLAMPING_SLEEVE" ||
                   item.ClassInfo.MCType == "COLLET_AXIAL_ADJUSTMENT";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            // 1000/0000 Collet, long
            this.MasksSubNr = 252;
            this.Adapter = false;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.DMC = item.GetPropertyAsFloat("BD");
            this.CLength = item.GetPropertyAsFloat("DCONWS");
            // Priority is LH, then LB, then LTA, then LPR, with 0f ending the list.
            this.ZInfluence = new[] { item.GetPropertyAsFloat("LH"), item.GetPropertyAsFloat("LB"), item.GetPropertyAsFloat("LTA"), item.GetPropertyAsFloat("LPR"), 0f }.FirstNonZero();
            // The part counts as adjustable only for the exact string "1".
            this.AdjZ = item.GetProperty("ADJARP") == "1";
            // The ADJRG limits are preferred; LSCNMS and LSCXMS are the fallbacks.
            this.ZMin = new[] { item.GetPropertyAsFloat("ADJRG_MIN"), item.GetPropertyAsFloat("LSCNMS") }.FirstNonZero();
            this.ZMax = new[] { item.GetPropertyAsFloat("ADJRG_MAX"), item.GetPropertyAsFloat("LSCXMS") }.FirstNonZero();
            this.KeyWord = item.GetProperty("DCONWS");
        }
    }
}
