/*
 * Handles 302_5 and 302_5_DH drills whose DCON or DCONMS equals DC, which is the exact complement
 * of the test in pt302_5m58. These drills get sub-mask 57 and the cutting length LU. Neck, use
 * length and conflict values are set to 0.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt302_5m57 : ptGenericDrill
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return (item.ClassInfo.ISOType == "302_5" || item.ClassInfo.ISOType == "302_5_DH") &&
                (item.GetProperty("DCON") == item.GetProperty("DC") || item.GetProperty("DCONMS") == item.GetProperty("DC"));
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 57;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.CLength = item.GetPropertyAsFloat("LU");
            this.NeckDia = 0;
            this.UseLength = 0;
            this.DMConflict = 0;
            this.ZConflict = 0;
        }
    }
}
