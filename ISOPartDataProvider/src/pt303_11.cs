/*
 * Fills the milling record for items of ISO type 303_11 or MC type MILL_SEM_DIE. GetData lets the
 * base read the item first and then selects a sub-mask from PRFRAD2, DC2 and LBX. It derives each
 * geometry field through a fallback chain that tries one property and moves to another when the
 * first is zero or empty. CenterCut keeps its default unless the item reports IsCenterCutting as
 * 0.
 */
namespace ISOPartDataProvider
{
    using ISOPartDataProvider.Extensions;
    using GalviDex.ISOPartDataProxy;

    [PartHandler("303_11")]
    [PartHandler("MILL_SEM_DIE")]
    internal class pt303_11 : MCMillingBaseExt
    {
        /// <summary>
        /// Угол свободной поверхности. Угол рабочей части инструмента на макс. радиусе относительно оси.
        /// </summary>
        public float CFreeArc { get; set; }

        /// <summary>
        /// Радиус угла при вершине
        /// </summary>
        public float CRadius { get; set; }

        public float DMConflict { get; set; }

        public float DMNose { get; set; }

        public float ZNose { get; set; }

        public float CWidth { get; set; }

        public bool CenterCut { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "303_11" || item.ClassInfo.MCType == "MILL_SEM_DIE";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MaskNr = 2;
            this.MasksSubNr = 16;
            this.Cutter = true;
            this.CenterCut = true;
            this.NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // The three sub-mask tests run in order and the last match wins. With PRFRAD2 > 0, a
            // zero LBX gives 264 whatever DC2 is; otherwise DC2 > 0 gives 267 and DC2 == 0 gives
            // 23. Without a positive PRFRAD2 the default sub-mask stays.
            if (item.GetPropertyAsFloat("PRFRAD2") > 0 && item.GetPropertyAsFloat("DC2") > 0)
            {
                this.MasksSubNr = 267;
            }

            if (item.GetPropertyAsFloat("PRFRAD2") > 0 && item.GetPropertyAsFloat("DC2") == 0)
            {
                this.MasksSubNr = 23;
            }

            if (item.GetPropertyAsFloat("PRFRAD2") > 0 && item.GetPropertyAsFloat("LBX") == 0)
            {
                this.MasksSubNr = 264;
            }

            // DC_1 is read only when DC is not positive.
            this.DMC = item.GetPropertyAsFloat("DC") > 0 ? item.GetPropertyAsFloat("DC") : item.GetPropertyAsFloat("DC_1");
            this.NeckDia = item.GetPropertyAsFloat("DN");
            this.CLength = item.GetPropertyAsFloat("APMX");
            this.Length = item.GetPropertyAsFloat("OAL");
            this.UseLength = item.GetPropertyAsFloat("LU");

            // When LPR equals a non-zero OAL, the reach is measured from the shank end instead:
            // OAL 100, LPR 100 and LS 40 give 60.
            if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
            {
                this.ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            }
            else
            {
                this.ZInfluence = item.GetPropertyAsFloat("LPR");
            }

            this.ZNose = item.GetPropertyAsFloat("PRFRAD2");
            this.DMNose = item.GetPropertyAsFloat("DC2") > 0 ? item.GetPropertyAsFloat("DC2") : item.GetPropertyAsFloat("DC_2");
            this.CWidth = item.GetPropertyAsFloat("DCN");
            // Angle chain: half of PRFA first (PRFA 30 gives 15). A positive KAPR replaces it with
            // 90 - KAPR (KAPR 80 gives 10). BHTA is used only when the result is still 0, which
            // includes KAPR of exactly 90.
            this.CFreeArc = item.GetPropertyAsFloat("PRFA") / 2f;

            if (item.GetPropertyAsFloat("KAPR") > 0)
            {
                this.CFreeArc = 90 - item.GetPropertyAsFloat("KAPR");
            }

            if (this.CFreeArc == 0)
            {
                this.CFreeArc = item.GetPropertyAsFloat("BHTA");
            }

            this.CRadius = item.GetPropertyAsFloat("PRFRAD") > 0f ? item.GetPropertyAsFloat("PRFRAD") : item.GetPropertyAsFloat("RE");
            // DMM is preferred, then DCONMS, and DF is used only when the result is zero or
            // negative.
            this.DMConflict = item.GetPropertyAsFloat("DMM") > 0f ? item.GetPropertyAsFloat("DMM") : item.GetPropertyAsFloat("DCONMS");
            if (this.DMConflict <= 0)
            {
                this.DMConflict = item.GetPropertyAsFloat("DF");
            }

            // The test is on the LS string, so an LS of "0" still switches ZConflict to OAL - LS;
            // LBX is read only when LS is null or empty.
            if (!string.IsNullOrEmpty(item.GetProperty("LS")))
            {
                this.ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            }
            else
            {
                this.ZConflict = item.GetPropertyAsFloat("LBX");
            }

            this.KeyWord = $"{item.GetProperty("DC")} R{item.GetProperty("PRFRAD")}";
            this.Teeth = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");

            // This step can only clear CenterCut and never sets it, so its true value comes from
            // GetDefaults.
            if (item.GetPropertyAsFloat("IsCenterCutting") == 0)
            {
                this.CenterCut = false;
            }
        }
    }
}
