/*
 * Maps screw tool items, matched through IsScrew on ISO type and class, onto accessory data with
 * sub-mask 245. GetData takes the length from DCONWS, clears DMC, and takes the keyword from THOD,
 * TTP or THFY in that order.
 */
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{
    class ptScrew_5_5_2_7 : ptAccessoryBase
    {
        public float CLength { get; set; }
        public string KeyWord { get; set; }
        public string Rem1 { get; set; }
        public float CRadius { get; set; }
        public float CMainArc { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // A null result from IsScrew counts as no match.
            return item.ClassInfo.ISOType.IsScrew(item.ClassInfo.ISOClass) ?? false;
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 245;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            MasksSubNr = 245;
            CLength = item.GetPropertyAsFloat("DCONWS");    // Länge
            // This must follow base.GetData, which fills DMC from BD; placed earlier, it would be
            // overwritten.
            DMC = 0;    // Radius

            KeyWord = new string[] {
                item.GetProperty("THOD"),
                item.GetProperty("TTP"), //(Gewindeteilung)
                item.GetProperty("THFY")
            }.FirstNonNull();       // Schlüsselwort
        }
    }
}
