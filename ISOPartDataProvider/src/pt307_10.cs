/*
 * Fills the indexable-mill record for 307_10 items. GetData lets the base read the item and
 * chooses a sub-mask from PDX, IC and DHUB. It computes neck, length, clearance diameter and width
 * through fallback chains. At the end the chosen sub-mask may replace ZInfluence and CWidth, and
 * for 213 also the clearance diameter and tooth counts. Sub-mask 199 stays when neither PDX nor IC
 * is positive and DHUB is not positive.
 */
namespace ISOPartDataProvider
{
    using System;
    using GalviDex.ISOPartDataProxy;

    [PartHandler("307_10", 0, true, false)]
    [PartHandler("MILL_INDEX_CENTER_CUT", 1, true, false)]
    internal class pt307_10 : ptGenericIndexMill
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

        public bool CenterCut { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "307_10";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MasksSubNr = 199;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Ratio example: PDX 6 over IC 10 is 0.6, which gives 239; PDX 5 over IC 10 is exactly
            // 0.5, which gives 200.
            if (item.GetPropertyAsFloat("IC") > 0f && (item.GetPropertyAsFloat("PDX") / item.GetPropertyAsFloat("IC")) > 0.5)
            {
                this.MasksSubNr = 239;
            }

            if (item.GetPropertyAsFloat("IC") > 0f && (item.GetPropertyAsFloat("PDX") / item.GetPropertyAsFloat("IC")) <= 0.5)
            {
                this.MasksSubNr = 200;
            }

            // Without a positive IC no ratio is formed, so any positive PDX is treated like the
            // large-ratio case.
            if (item.GetPropertyAsFloat("PDX") > 0f && item.GetPropertyAsFloat("IC") == 0f)
            {
                this.MasksSubNr = 239;
            }

            // Checked last, so a positive DHUB overrides every earlier choice.
            if (item.GetPropertyAsFloat("DHUB") > 0f)
            {
                this.MasksSubNr = 213;
            }

            // Neck fallback is DN, then BD, then 90 % of DC; for example DC 20 gives 18.
            this.NeckDia = item.GetPropertyAsFloat("DN") > 0f ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD") : Convert.ToSingle(0.9 * item.GetPropertyAsFloat("DC"));

            this.UseLength = item.GetPropertyAsFloat("LU") > 0f ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("LH");

            this.DMConflict = item.GetPropertyAsFloat("DF");

            // Each zero result moves to the next source: DF, then the larger of DCON and DCONMS,
            // then DMM.
            if (this.DMConflict == 0f)
            {
                this.DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            }

            if (this.DMConflict == 0f)
            {
                this.DMConflict = item.GetPropertyAsFloat("DMM");
            }

            this.ZConflict = item.GetPropertyAsFloat("LBX");
            this.CWidth = item.GetPropertyAsFloat("DCN");

            if (this.CWidth == 0)
            {
                this.CWidth = item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD") : Convert.ToSingle(0.9 * item.GetPropertyAsFloat("DC"));
            }

            // Chained assignment: Following and Teeth get the same count, from NOF when its string
            // is non-empty and from ZEFP otherwise.
            this.Following = this.Teeth = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");

            // Only the exact string "1" counts as center cutting.
            this.CenterCut = item.GetProperty("IsCenterCutting") == "1";
            // Sub-masks 239 and 200 take ZInfluence from LPR or OHX and discard the width computed
            // above. Under 199 or 213, ZInfluence is not assigned by this branch.
            if (this.MasksSubNr == 239)
            {
                this.ZInfluence = item.GetPropertyAsFloat("LPR") > 0f ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OHX");
                this.CWidth = 0f;
            }

            if (this.MasksSubNr == 200)
            {
                this.ZInfluence = item.GetPropertyAsFloat("LPR") > 0f ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OHX");
                this.CWidth = 0f;
            }

            // The hub case replaces the clearance diameter with DHUB. It fills Teeth and Following
            // from ZEFP and CICT in opposite priority, so each can differ from the count set
            // above.
            if (this.MasksSubNr == 213)
            {
                this.DMConflict = item.GetPropertyAsFloat("DHUB");
                this.ZInfluence = item.GetPropertyAsFloat("LPR") > 0f ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL");
                this.ZNose = item.GetPropertyAsFloat("AZ");
                this.Teeth = item.GetPropertyAsShort("ZEFP") > 0 ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("CICT");
                this.Following = item.GetPropertyAsShort("CICT") > 0 ? item.GetPropertyAsShort("CICT") : item.GetPropertyAsShort("ZEFP");
            }
        }
    }
}
