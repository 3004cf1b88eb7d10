/*
 * Maps a 303_10 tool item onto the milling record inherited from MCMillingBaseExt. GetDefaults
 * sets mask 2, sub-mask 13 and the cutter flags. GetData lets the base read the item first, then
 * picks a sub-mask from the DN/DC ratio and from whether DN is present. The chosen sub-mask then
 * decides whether UseLength and DMConflict are overridden later in the method.
 */
namespace ISOPartDataProvider
{
    using System;
    using GalviDex.ISOPartDataProxy;

    [PartHandler("303_10", 0, true, true)]
    internal class pt303_10 : MCMillingBaseExt
    {
        /// <summary>
        /// Угол свободной поверхности. Угол рабочей части инструмента на макс. радиусе относительно оси.
        /// </summary>
        public float CFreeArc { get; set; }

        /// <summary>
        /// Радиус угла при вершине
        /// </summary>
        public float CRadius { get; set; }

        /// <summary>
        /// Set in GetData from DF, or else from the larger of DCON and DCONMS, and forced to 0
        /// under sub-mask 263.
        /// </summary>
        public float DMConflict { get; set; }

        public bool CenterCut { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "303_10";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MaskNr = 2;
            this.MasksSubNr = 13;
            this.CenterCut = true;
            this.NameGiving = true;
            this.Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Ratio example: DN 8 and DC 10 give 0.8, which is below 0.85, so sub-mask 17.
            if (item.GetPropertyAsFloat("DN") / item.GetPropertyAsFloat("DC") < 0.85)
            {
                this.MasksSubNr = 17;
            }

            // Runs after the ratio test, so an empty DN string yields 263 even when 17 was just
            // chosen.
            if (string.IsNullOrEmpty(item.GetProperty("DN")))
            {
                this.MasksSubNr = 263;
            }

            this.DMC = item.GetPropertyAsFloat("DC");
            this.NeckDia = item.GetPropertyAsFloat("DN");
            this.CLength = item.GetPropertyAsFloat("APMX");
            this.Length = item.GetPropertyAsFloat("OAL");
            this.UseLength = item.GetPropertyAsFloat("LU");

            // Under sub-mask 17 the usable length is taken from the cutting diameter instead of
            // LU.
            if (this.MasksSubNr == 17)
            {
                this.UseLength = item.GetPropertyAsFloat("DC");
            }

            // Without a positive PRFRAD the radius is half of DC, so DC 10 gives 5.
            this.CRadius = item.GetPropertyAsFloat("PRFRAD") > 0f ? item.GetPropertyAsFloat("PRFRAD") : item.GetPropertyAsFloat("DC") / 2;
            this.DMConflict = item.GetPropertyAsFloat("DF") > 0f ? item.GetPropertyAsFloat("DF") : Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));

            if (this.MasksSubNr == 263)
            {
                this.DMConflict = 0;
            }

            this.ZConflict = item.GetPropertyAsFloat("LBX");
            // Built from the raw property strings, so DC "10" and PRFRAD "5" give "10 R5".
            this.KeyWord = $"{item.GetProperty("DC")} R{item.GetProperty("PRFRAD")}";
            // NOF is used whenever its string is non-empty; ZEFP is read only when NOF is null or
            // empty.
            this.Teeth = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            this.ZInfluence = item.GetPropertyAsFloat("LPR");
        }
    }
}
