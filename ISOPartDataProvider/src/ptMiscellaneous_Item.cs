/*
 * Maps tool items whose MCType is MISCELLANEOUS_ITEM onto accessory data with sub-mask 230. After
 * the base fields are filled, length, radius and main arc are each chosen from an ordered list of
 * candidate properties through FirstNonZero. The keyword comes from THFT, then BMC, through
 * FirstNonNull.
 */
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{
    class ptMiscellaneous_Item : ptAccessoryBase
    {
        public float CLength { get; set; }
        public string KeyWord { get; set; }
        public string Rem1 { get; set; }
        public float CRadius { get; set; }
        public float CMainArc { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.MCType == "MISCELLANEOUS_ITEM";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 230;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Shares its first three candidates with the 5_5.2 assembly item but then tries L_1,
            // LSCMS and DCONWS, so the two lists must be changed separately.
            CLength = new float[] { 
                    item.GetPropertyAsFloat("LF"),    // Länge
                    item.GetPropertyAsFloat("LB"),
                    item.GetPropertyAsFloat("LB_1"),
                    item.GetPropertyAsFloat("L_1"),
                    item.GetPropertyAsFloat("LSCMS"),
                    item.GetPropertyAsFloat("DCONWS")
                }.FirstNonZero();

            CRadius = new float[] { 
                item.GetPropertyAsFloat("B"),    // Radius
                item.GetPropertyAsFloat("DCONMS")
            }.FirstNonZero();

            CMainArc = new float[] { 
                item.GetPropertyAsFloat("HTB"),  // Mittelbogen
                item.GetPropertyAsFloat("H_1"),
                item.GetPropertyAsFloat("KAPR")
            }.FirstNonZero();

            // The keyword uses string candidates with FirstNonNull rather than a zero test, and
            // THFT is tried before BMC.
            KeyWord = new string[] {
                item.GetProperty("THFT"),
                item.GetProperty("BMC")
            }.FirstNonNull();       // Schlüsselwort
        }
    }
}
