/*
 * Maps short dead-length collets and retaining thread parts to mask 11, sub-mask 178. Items are
 * matched by ISO 405_14 or 405_11 or by two MC types. Diameter, nose diameter and keyword each
 * take the first non-zero of a candidate list, and Z influence is fixed at 0.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class ptCollet_Collet_Dead_Dead_Length_Type_405_14 : ptGenericAdapter
    {
        public float DMNose { get; set; }

        public string KeyWord { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // This MC type text contains a space and must match exactly.
            return item.ClassInfo.ISOType == "405_14" || item.ClassInfo.ISOType == "405_11" ||
                   item.ClassInfo.MCType == "COLLET_COLLET_DEAD_DEAD LENGTH TYPE" ||
                   item.ClassInfo.MCType == "COLLET_RETAINING_THREAD";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            // 1000/0000 collet, short
            this.MaskNr = 11;
            this.MasksSubNr = 178;
            this.Adapter = false;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.DMC = new[] { item.GetPropertyAsFloat("DCBN"), item.GetPropertyAsFloat("DCONNWS"), item.GetPropertyAsFloat("DCONWS") }.FirstNonZero();
            this.DMNose = new[] { item.GetPropertyAsFloat("DFC"), item.GetPropertyAsFloat("BD") }.FirstNonZero();
            this.ZInfluence = 0;
            // The keyword is a float formatted with the current culture, so 12.5 may come out as
            // "12,5".
            this.KeyWord = new[] { item.GetPropertyAsFloat("DCBX"), item.GetPropertyAsFloat("DCONXWS"), item.GetPropertyAsFloat("DCONWS") }.FirstNonZero().ToString();
        }
    }
}
