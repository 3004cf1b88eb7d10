/*
 * Fills the indexable-mill record for 307_8 items with sub-mask 3. After the base reads the item,
 * GetData sets diameters and lengths and resolves the clearance diameter and position through
 * fallback chains. It then derives the tooth counts, with Following preferring CICT over the tooth
 * rule.
 */
namespace ISOPartDataProvider
{
    using System;
    using GalviDex.ISOPartDataProxy;

    [PartHandler("307_8")]
    internal class pt307_8 : ptGenericIndexMill
    {
        public float CWidth { get; set; }
        public float ZConflict { get; set; }
        public float ZNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "307_8";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MasksSubNr = 3;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.DMC = item.GetPropertyAsFloat("DC");
            this.NeckDia = item.GetPropertyAsFloat("DN") > 0f ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("BD");

            // Runs after the DN/BD choice, so 90 % of DC is used when both are zero; DC 25 gives
            // 22.5.
            if (NeckDia == 0)
            {
                this.NeckDia = Convert.ToSingle(0.9 * item.GetPropertyAsFloat("DC"));
            }

            // LH is preferred over LU here, which is the reverse of some sibling handlers.
            this.UseLength = item.GetPropertyAsFloat("LH") > 0f ? item.GetPropertyAsFloat("LH") : item.GetPropertyAsFloat("LU");
            this.CLength = item.GetPropertyAsFloat("APMX");
            this.Length = item.GetPropertyAsFloat("OAL");
            this.ZInfluence = item.GetPropertyAsFloat("LPR");

            // DF comes first; each later fallback applies only on exactly 0.
            this.DMConflict = item.GetPropertyAsFloat("DF");

            if (this.DMConflict == 0f)
            {
                this.DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            }

            if (this.DMConflict == 0f)
            {
                this.DMConflict = item.GetPropertyAsFloat("DMM");
            }

            // LS presence is tested on the string, so an LS of "0" still gives OAL - 0.
            if (!string.IsNullOrEmpty(item.GetProperty("LS")))
            {
                this.ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            }
            else
            {
                this.ZConflict = item.GetPropertyAsFloat("LBX");
            }

            this.KeyWord = item.GetProperty("DC");
            this.Teeth = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");

            // A positive CICT wins; otherwise Following equals Teeth under the same NOF/ZEFP rule.
            if (item.GetPropertyAsShort("CICT") > 0)
            {
                this.Following = item.GetPropertyAsShort("CICT");
            }
            else
            {
                this.Following = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            }

            // Without a positive DCN the width is 90 % of DC, the same value as the neck fallback.
            this.CWidth = item.GetPropertyAsFloat("DCN") > 0f ? item.GetPropertyAsFloat("DCN") : Convert.ToSingle(0.9 * item.GetPropertyAsFloat("DC"));
            this.ZNose = item.GetPropertyAsFloat("AZ");
        }
    }
}
