/*
 * Maps elastic-segment collets, matched by ISO 405_8 or MC type COLLET_ELASTIC_SEGMENTS, to mask
 * 11, sub-mask 91, with Z influence 0. Unlike the other collet readers, it prefers the DCONNWS and
 * DCONXWS clamp range over DCONWS and tries DCBN and DCBX last.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class ptCollet_Elastic_Segments_405_8 : ptGenericAdapter
    {
        public float DMNose { get; set; }

        public string KeyWord { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "405_8" || item.ClassInfo.MCType == "COLLET_ELASTIC_SEGMENTS";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            // 1000/0000 collet, short
            this.MaskNr = 11;
            this.MasksSubNr = 91;
            this.Adapter = false;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.ZInfluence = 0;
            this.DMC = new[] { item.GetPropertyAsFloat("DCONNWS"), item.GetPropertyAsFloat("DCONWS"), item.GetPropertyAsFloat("DCBN") }.FirstNonZero();
            this.CLength = new[] { item.GetPropertyAsFloat("DCONXWS"), item.GetPropertyAsFloat("DCONWS"), item.GetPropertyAsFloat("DCBX") }.FirstNonZero();
            // Takes DCONXWS alone, so when CLength fell back to DCONWS or DCBX, the keyword does
            // not show that value.
            this.KeyWord = item.GetProperty("DCONXWS");
        }
    }
}
