/*
 * Maps tool items whose ISO type is exactly "5_5.2" onto accessory data with sub-mask 230. GetData
 * first fills the base fields. It then picks length, radius and main arc, each from an ordered
 * list of candidate properties passed to FirstNonZero, and takes the keyword from PRODDES.
 */
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{
    class ptAssembly_Item_5_5_2 : ptAccessoryBase
    {
        public float CLength { get; set; }
        public string KeyWord { get; set; }
        public string Rem1 { get; set; }
        public float CRadius { get; set; }
        public float CMainArc { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // Exact, case-sensitive string match with no MCType fallback, unlike the die type.
            return item.ClassInfo.ISOType == "5_5.2";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 230;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Candidates are listed in priority order, so moving an entry changes which property
            // can supply the value when several are set.
            CLength = new float[] { 
                item.GetPropertyAsFloat("LF"),    // Länge
                item.GetPropertyAsFloat("LB"),
                item.GetPropertyAsFloat("LB_1"),
                item.GetPropertyAsFloat("LSC"),
                item.GetPropertyAsFloat("L"),
                item.GetPropertyAsFloat("LSCMS")
            }.FirstNonZero();

            CRadius = new float[] { 
                item.GetPropertyAsFloat("DCONMS"),    // Radius
                item.GetPropertyAsFloat("D1_1")
            }.FirstNonZero();

            CMainArc = new float[] { 
                item.GetPropertyAsFloat("DCONWS"),  // Mittelbogen
                item.GetPropertyAsFloat("KAPR")
            }.FirstNonZero();

            KeyWord = item.GetProperty("PRODDES");       // Schlüsselwort
        }
    }
}
