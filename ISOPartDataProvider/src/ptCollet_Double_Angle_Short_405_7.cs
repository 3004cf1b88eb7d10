/*
 * Maps short double-angle collets, matched by ISO 405_7 or MC type COLLET_DOUBLE_ANGLE_SHORT, to
 * mask 11, sub-mask 89. The minimum clamp range gives DMC and the maximum gives CLength, each
 * falling back to DCONWS. The keyword is that same CLength value as text.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class ptCollet_Double_Angle_Short_405_7 : ptGenericAdapter
    {
        public float DMNose { get; set; }

        public string KeyWord { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "405_7" || item.ClassInfo.MCType == "COLLET_DOUBLE_ANGLE_SHORT";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            // 1000/0000 collet, short
            this.MaskNr = 11;
            this.MasksSubNr = 89;
            this.Adapter = false;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.DMC = new[] { item.GetPropertyAsFloat("DCBN"), item.GetPropertyAsFloat("DCONNWS"), item.GetPropertyAsFloat("DCONWS") }.FirstNonZero();
            this.CLength = new[] { item.GetPropertyAsFloat("DCBX"), item.GetPropertyAsFloat("DCONXWS"), item.GetPropertyAsFloat("DCONWS") }.FirstNonZero();
            this.ZInfluence = 0;

            this.DMNose = item.GetPropertyAsFloat("BD");
            // Uses the same chain as CLength, so the keyword matches CLength formatted with the
            // current culture.
            this.KeyWord = new[] { item.GetPropertyAsFloat("DCBX"), item.GetPropertyAsFloat("DCONXWS"), item.GetPropertyAsFloat("DCONWS") }.FirstNonZero().ToString();
        }
    }
}
