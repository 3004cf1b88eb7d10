/*
 * Fills the indexable-mill record for high-feed mills, ISO type 307_4_HF or MC type
 * MILL_INDEX_HIGH_FEED. GetData lets the base read the item and marks hub tools by a positive
 * DHUB. It resolves most fields with FirstNonZero over ordered candidate lists. Finally, for hub
 * tools, it switches the main mask and replaces the clearance diameter with DHUB.
 */
namespace ISOPartDataProvider
{
    using ISOPartDataProvider.Extensions;
    using GalviDex.ISOPartDataProxy;

    [PartHandler("307_4_HF")]
    [PartHandler("MILL_INDEX_HIGH_FEED")]
    internal class ptMill_Index_High_Feed_307_4_HF : ptGenericIndexMill
    {
        /// <summary>
        /// Угол врезания (главный угол подхода)
        /// </summary>
        public float CMainArc { get; set; }

        public float DMNose { get; set; }

        /// <summary>
        /// Положение начала рабочей части инструмента, расстояние до начала инструмента. От макс. свободного размера хвостовика.
        /// </summary>
        public float ZConflict { get; set; }

        /// <summary>
        /// Widerhakenbreite
        /// </summary>
        public float CWidth { get; set; }

        public float ZNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "307_4_HF" || item.ClassInfo.MCType == "MILL_INDEX_HIGH_FEED";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MasksSubNr = 289;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // A positive DHUB selects 293; otherwise the default 289 stays.
            if (item.GetPropertyAsFloat("DHUB") > 0)
            {
                this.MasksSubNr = 293;
            }

            this.DMC = item.GetPropertyAsFloat("DC");
            this.CMainArc = item.GetPropertyAsFloat("KAPR");
            this.ZNose = item.GetPropertyAsFloat("AZ");
            // Each array lists the candidate properties in priority order.
            this.ZConflict = new[] { item.GetPropertyAsFloat("LBX"), item.GetPropertyAsFloat("LH"), item.GetPropertyAsFloat("LU"), item.GetPropertyAsFloat("LUX") }.FirstNonZero();
            // This chain is overwritten by DHUB for sub-mask 293 at the end of the method.
            this.DMConflict = new[] { item.GetPropertyAsFloat("DF"), item.GetPropertyAsFloat("DCONMS"), item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("BD"), item.GetPropertyAsFloat("BDX") }.FirstNonZero();
            this.CWidth = item.GetPropertyAsFloat("DCN");
            this.NeckDia = new[] { item.GetPropertyAsFloat("DN"), item.GetPropertyAsFloat("BD"), item.GetPropertyAsFloat("BDX") }.FirstNonZero();
            this.UseLength = new[] { item.GetPropertyAsFloat("LN"), item.GetPropertyAsFloat("LH"), item.GetPropertyAsFloat("LU"), item.GetPropertyAsFloat("LUX") }.FirstNonZero();

            // Resolution order: LPR if positive. Otherwise, when OAL is positive, OAL - LS if LS
            // is positive, else LTA, else LH. With no positive OAL the result is 0. Example: LPR
            // 0, OAL 120 and LS 50 give 70.
            this.ZInfluence = item.GetPropertyAsFloat("LPR") > 0f ? item.GetPropertyAsFloat("LPR") : 
                item.GetPropertyAsFloat("OAL") > 0f ? item.GetPropertyAsFloat("LS") > 0f ? item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS") : item.GetPropertyAsFloat("LTA") > 0f ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LH") : 0f; 

            this.Teeth = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");

            // A positive CICT wins; otherwise Following repeats the NOF/ZEFP tooth rule.
            if (item.GetPropertyAsShort("CICT") > 0)
            {
                this.Following = item.GetPropertyAsShort("CICT");
            }
            else
            {
                this.Following = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            }

            // Placed after the DMConflict chain so that DHUB is the value kept; hub tools also
            // change the main mask number, not only the sub-mask.
            if (this.MasksSubNr == 293)
            {
                this.MaskNr = 3;
                this.DMConflict = item.GetPropertyAsFloat("DHUB");
            }
        }
    }
}
