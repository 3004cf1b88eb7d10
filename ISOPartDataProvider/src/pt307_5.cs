/*
 * Fills the indexable-mill record for 307_5 items and MC type
 * MILL_INDEX_NON_CENTER_CUT_SINGLE_ROW. GetData lets the base read the item and sets angle, width,
 * neck and lengths through fallback chains. It then picks the sub-mask from the SC string and
 * KAPR: square shape, round shape and an approach angle above 90 degrees each get their own
 * sub-mask and clear or fill the fields that shape uses. Items that match none of these keep
 * sub-mask 289.
 */
namespace ISOPartDataProvider
{
    using System;
    using ISOPartDataProvider.Extensions;
    using GalviDex.ISOPartDataProxy;

    [PartHandler("307_5")]
    [PartHandler("MILL_INDEX_NON_CENTER_CUT_SINGLE_ROW")]
    internal class pt307_5 : ptGenericIndexMill
    {
        /// <summary>
        /// Угол врезания (главный угол подхода)
        /// </summary>
        public float CMainArc { get; set; }

        /// <summary>
        /// Мин. ширина фаски
        /// </summary>
        public float CWidth { get; set; }

        /// <summary>
        /// Положение начала рабочей части инструмента, расстояние до начала инструмента. От макс. свободного размера хвостовика.
        /// </summary>
        public float ZConflict { get; set; }

        public float ZNose { get; set; }
        public float DMNose { get; set; }

        /// <summary>
        /// Угол свободной поверхности. Угол рабочей части инструмента на макс. радиусе относительно оси.
        /// </summary>
        public float CFreeArc { get; set; }

        /// <summary>
        /// Радиус угла при вершине
        /// </summary>
        public float CRadius { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "307_5" || item.ClassInfo.MCType == "MILL_INDEX_NON_CENTER_CUT_SINGLE_ROW";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MasksSubNr = 289;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.CMainArc = item.GetPropertyAsFloat("KAPR");
            this.CWidth = item.GetPropertyAsFloat("DCN") > 0f ? item.GetPropertyAsFloat("DCN") : Convert.ToSingle(0.9 * item.GetPropertyAsFloat("DC"));
            this.NeckDia = item.GetPropertyAsFloat("BD") > 0f ? item.GetPropertyAsFloat("BD") : Convert.ToSingle(0.9 * item.GetPropertyAsFloat("DC"));

            // The array order is the priority order passed to FirstNonZero: LH, then LU, then LF.
            this.UseLength = new[] { item.GetPropertyAsFloat("LH"), item.GetPropertyAsFloat("LU"), item.GetPropertyAsFloat("LF") }.FirstNonZero();

            // ZConflict uses its own priority list, which starts with LBX and includes LUX.
            this.ZConflict = new[] { item.GetPropertyAsFloat("LBX"), item.GetPropertyAsFloat("LH"), item.GetPropertyAsFloat("LUX"), item.GetPropertyAsFloat("LU"), item.GetPropertyAsFloat("LF") }.FirstNonZero();

            // When LPR equals a non-zero OAL the reach is taken from the shank end, so OAL 80 and
            // LS 30 give 50.
            if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
            {
                this.ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            }
            else
            {
                this.ZInfluence = item.GetPropertyAsFloat("LPR");
            }

            // Teeth and Following are filled from ZEFP only when the base left Teeth at 0.
            if (this.Teeth == 0) this.Following = this.Teeth = item.GetPropertyAsShort("ZEFP");

            if (item.GetProperty("SC") == "S")
            {
                // A 90-degree approach selects 3 and clears the angle. Any other angle selects 2,
                // drops the width and takes the nose diameter from DCX.
                if (item.GetPropertyAsFloat("KAPR") == 90f)
                {
                    this.MasksSubNr = 3;
                    this.CMainArc = 0;
                }
                else
                {
                    this.MasksSubNr = 2;
                    this.CWidth = 0;
                    this.DMNose = item.GetPropertyAsFloat("DCX");
                    this.ZNose = 0f;
                }
            }
            else if (item.GetProperty("SC") == "R")
            {
                // The round shape clears the approach angle and takes the corner radius from
                // PRFRAD.
                this.MasksSubNr = 4;
                this.CMainArc = 0;
                this.CRadius = item.GetPropertyAsFloat("PRFRAD");
                // Without a positive AZ the nose height comes from the ramp angle: RMPX 45, DCX 30
                // and DC 20 give tan 45 × 10 / 2 = 5.
                this.ZNose = item.GetPropertyAsFloat("AZ") > 0f ? item.GetPropertyAsFloat("AZ") : (float)Math.Tan(item.GetPropertyAsFloat("RMPX") * Math.PI / 180) * (item.GetPropertyAsFloat("DCX") - item.GetPropertyAsFloat("DC")) / 2f;
            }
            else if(item.GetPropertyAsFloat("KAPR") > 90f)
            {
                // Reached only when SC is neither "S" nor "R" and KAPR is above 90.
                this.MasksSubNr = 9;
                // Nose diameter example: KAPR 135, DC 40 and APMX 5 give 40 - 2 × 5 / tan 45 = 30.
                // A non-positive DC gives 0.
                this.DMNose = item.GetPropertyAsFloat("DC") > 0 ? item.GetPropertyAsFloat("DC") - 2f * item.GetPropertyAsFloat("APMX") / (float)Math.Tan((180 - item.GetPropertyAsFloat("KAPR")) * Math.PI / 180) : 0f;
            }
        }
    }
}
