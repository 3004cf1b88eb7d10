/*
 * Fills the indexable-mill record for 307_6 items with sub-mask 6. After the base reads the item,
 * it copies the approach angle and DCX and resolves the clearance diameter and position through
 * fallbacks. It then builds a keyword from DC and KAPR.
 */
namespace ISOPartDataProvider
{
    using System;
    using GalviDex.ISOPartDataProxy;

    [PartHandler("307_6")]
    internal class pt307_6 : ptGenericIndexMill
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

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "307_6";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MasksSubNr = 6;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            this.CMainArc = item.GetPropertyAsFloat("KAPR");
            this.DMNose = item.GetPropertyAsFloat("DCX");

            this.DMConflict = item.GetPropertyAsFloat("DF");

            // DF, then the larger of DCON and DCONMS, then DMM, moving on only on exactly 0.
            if (this.DMConflict == 0f)
            {
                this.DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            }

            if (this.DMConflict == 0f)
            {
                this.DMConflict = item.GetPropertyAsFloat("DMM");
            }

            // A non-empty LS string switches to OAL - LS, so OAL 100 and LS 45 give 55.
            if (!string.IsNullOrEmpty(item.GetProperty("LS")))
            {
                this.ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            }
            else
            {
                this.ZConflict = item.GetPropertyAsFloat("LBX");
            }

            // Both counts come from NOF when its string is non-empty and from ZEFP otherwise.
            this.Following = this.Teeth = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");

            // Uses the raw strings, so DC "63" and KAPR "45" give "63 / 45°".
            this.KeyWord = $"{item.GetProperty("DC")} / {item.GetProperty("KAPR")}°";
        }
    }
}
