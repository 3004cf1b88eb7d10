/*
 * Fills the record for 306_8 indexable mills with sub-mask 3. After the base reads the item, it
 * takes the neck diameter from DC, usable length from LU, CWidth from PHD and ZConflict from LCF.
 */
namespace ISOPartDataProvider
{
    using GalviDex.ISOPartDataProxy;

    [PartHandler("306_8")]
    internal class pt306_8 : ptGenericIndexMill
    {
        public float CWidth { get; set; }
        /// <summary>
        /// Declared on this class and filled only from LCF.
        /// </summary>
        public float ZConflict { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "306_8";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            this.MasksSubNr = 3;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            this.NeckDia = item.GetPropertyAsFloat("DC");
            this.UseLength = item.GetPropertyAsFloat("LU");
            this.CWidth = item.GetPropertyAsFloat("PHD");
            this.ZConflict = item.GetPropertyAsFloat("LCF");
        }
    }
}
