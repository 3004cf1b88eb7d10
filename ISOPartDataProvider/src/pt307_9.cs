/*
 * Fills the indexable-mill record for 307_9 items with sub-mask 4. After the base reads the item,
 * the main diameter and keyword come from DCX. The nose height comes from AZ or from a ramp-angle
 * formula. Tooth counts prefer ZEFP and CICT, with NOF as the fallback.
 */
namespace ISOPartDataProvider
{
    using System;
    using GalviDex.ISOPartDataProxy;

    [PartHandler("307_9")]
    internal class pt307_9 : ptGenericIndexMill
    {
        /// <summary>
        /// Мин. ширина фаски
        /// </summary>
        public float CWidth { get; set; }

        /// <summary>
        /// Радиус угла при вершине
        /// </summary>
        public float CRadius { get; set; }

        /// <summary>
        /// Положение начала рабочей части инструмента, расстояние до начала инструмента. От макс. свободного размера хвостовика.
        /// </summary>
        public float ZConflict { get; set; }

        public float ZNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "307_9";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MasksSubNr = 4;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.DMC = item.GetPropertyAsFloat("DCX");
            this.CRadius = item.GetPropertyAsFloat("PRFRAD");
            this.UseLength = item.GetPropertyAsFloat("LU");

            // Without a positive DF, DMConflict keeps the value the base left.
            if (item.GetPropertyAsFloat("DF") > 0f)
            {
                this.DMConflict = item.GetPropertyAsFloat("DF");
            }

            this.ZConflict = item.GetPropertyAsFloat("LH");
            this.ZInfluence = item.GetPropertyAsFloat("LPR") > 0f ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
            // Ramp fallback example: RMPX 30, DCX 40 and DC 30 give tan 30 × 10 / 2 ≈ 2.89.
            this.ZNose = item.GetPropertyAsFloat("AZ") > 0f ? item.GetPropertyAsFloat("AZ") : (float)Math.Tan(item.GetPropertyAsFloat("RMPX") * Math.PI / 180) * (item.GetPropertyAsFloat("DCX") - item.GetPropertyAsFloat("DC")) / 2f;
            this.CWidth = item.GetPropertyAsFloat("DC");

            // The priority is the reverse of the sibling handlers: ZEFP first, and NOF only when
            // ZEFP is not positive.
            this.Teeth = item.GetPropertyAsShort("ZEFP") > 0 ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            this.Following = item.GetPropertyAsShort("CICT") > 0 ? item.GetPropertyAsShort("CICT") : item.GetPropertyAsShort("NOF");

            // The keyword is the raw DCX string with no radius or angle added.
            this.KeyWord = item.GetProperty("DCX");
        }
    }
}
