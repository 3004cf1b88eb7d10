/*
 * Fills the indexable-mill record for 307_11 items and for the chamfer and countersink special MC
 * types it is registered for. After the base reads the item, a DN larger than DF switches the
 * sub-mask from 1 to 5. The remaining fields come from fallback chains that move on when a value
 * is zero or empty.
 */
namespace ISOPartDataProvider
{
    using System;
    using ISOPartDataProvider.Extensions;
    using GalviDex.ISOPartDataProxy;

    [PartHandler("307_11", 0, true, false)]
    [PartHandler("MILL_INDEX_CHAMFER_SPECIAL_3", 1, true, false)]
    [PartHandler("MILL_INDEX_DEEP_COUNTERSINK_SPECIAL", 0, true, false)]
    [PartHandler("MILL_INDEX_COUNTERSINK_SPECIAL", 0, true, false)]
    internal class pt307_11 : ptGenericIndexMill
    {
        /// <summary>
        /// Мин. ширина фаски
        /// </summary>
        public float CWidth { get; set; }

        /// <summary>
        /// Положение начала рабочей части инструмента, расстояние до начала инструмента. От макс. свободного размера хвостовика.
        /// </summary>
        public float ZConflict { get; set; }

        public float ZNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "307_11";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MasksSubNr = 1;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Compares the raw DF value rather than the DMConflict fallback computed below; for
            // example DN 12 and DF 10 give 5.
            if (item.GetPropertyAsFloat("DN") > item.GetPropertyAsFloat("DF"))
            {
                this.MasksSubNr = 5;
            }

            this.DMConflict = item.GetPropertyAsFloat("DF");

            // DF, then the larger of DCON and DCONMS, then DMM, each step taken only on exactly 0.
            if (this.DMConflict == 0f)
            {
                this.DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            }

            if (this.DMConflict == 0f)
            {
                this.DMConflict = item.GetPropertyAsFloat("DMM");
            }

            this.UseLength = item.GetPropertyAsFloat("LU") > 0f ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("LH");
            // DN, then BD, then 90 % of DC.
            this.NeckDia = item.GetPropertyAsFloat("DN") > 0f ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD") : Convert.ToSingle(0.9 * item.GetPropertyAsFloat("DC"));
            this.ZInfluence = item.GetPropertyAsFloat("LPR") > 0f ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
            // When DCN is not positive the width is 90 % of DC, so DC 40 gives 36.
            this.CWidth = item.GetPropertyAsFloat("DCN") > 0f ? item.GetPropertyAsFloat("DCN") : Convert.ToSingle(0.9 * item.GetPropertyAsFloat("DC"));
            this.ZConflict = item.GetPropertyAsFloat("LBX");
            this.ZNose = item.GetPropertyAsFloat("AZ");
            this.Teeth = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");

            // A positive CICT gives the following count; otherwise it repeats the NOF/ZEFP rule
            // used for Teeth.
            if (item.GetPropertyAsShort("CICT") > 0)
            {
                this.Following = item.GetPropertyAsShort("CICT");
            }
            else
            {
                this.Following = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            }
        }
    }
}
