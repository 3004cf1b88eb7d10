/*
 * Fills the record for 307_14 items with sub-mask 1. After the base reads the item, both the
 * chamfer width and the neck diameter are set to 90 % of DC.
 */
namespace ISOPartDataProvider
{
    using System;
    using GalviDex.ISOPartDataProxy;

    [PartHandler("307_14", 0, true, false)]
    [PartHandler("MILL_INDEX_CHAMFER_SPECIAL_3", 0, true, false)]
    internal class pt307_14 : ptGenericIndexMill
    {
        /// <summary>
        /// Мин. ширина фаски
        /// </summary>
        public float CWidth { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "307_14";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MasksSubNr = 1;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // DC 50 gives 45 for both fields; Convert.ToSingle narrows the double product back to
            // float.
            this.CWidth = this.NeckDia = Convert.ToSingle(0.9 * item.GetPropertyAsFloat("DC"));
        }
    }
}
