/*
 * Reads counterbore drills of ISO type 302_8 in one of two layouts chosen by the pilot length GPL.
 * Sub-mask 186 uses a 180° arc and the nose length. Sub-mask 268 applies when GPL is 0 and takes
 * the point angle, adding the angle to the keyword.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt302_8 : ptGenericDrill
    {
        public float ZNose { get; set; }

        public float CWidth { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "302_8";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 186;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Must run before the branch below, which reads MasksSubNr to pick the 268 layout.
            if (item.GetPropertyAsFloat("GPL") == 0)
                MasksSubNr = 268;

            // LCF is the fallback when LU is not positive.
            this.CLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("LCF");
            this.CArc = 180;
            this.NeckDia = item.GetPropertyAsFloat("DN");
            this.UseLength = item.GetPropertyAsFloat("LN");
            if (item.GetPropertyAsFloat("DF") > 0)
            {
                this.DMConflict = item.GetPropertyAsFloat("DF");
            }

            if (item.GetPropertyAsFloat("LBX") > 0)
            {
                this.ZConflict = item.GetPropertyAsFloat("LBX");
            }

            this.ZNose = item.GetPropertyAsFloat("GPL");
            this.CWidth = item.GetPropertyAsFloat("DCINTF");
            this.CenterCut = item.GetProperty("IsCenterCutting") == "1";
            this.KeyWord = item.GetProperty("DC");

            // For example, DC "8" and SIG "90" give CArc 90 and the keyword "8 / 90°".
            if (this.MasksSubNr == 268)
            {
                this.CArc = item.GetPropertyAsFloat("SIG");
                this.ZNose = 0;
                this.KeyWord = item.GetProperty("DC") + " / " + item.GetProperty("SIG") + "°";
            }
        }
    }
}
