/*
 * Fills the insert-mill fields for items of ISO type 308_12, keeping the base fill and replacing
 * its diameter, length, width and angle values with the properties read in GetData.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt308_12 : ptGenericInsertMill
    {
        public float CMainArc { get; set; }
        public float DMNose { get; set; }
        public string U1 { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "308_12";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 34;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            DMC = item.GetPropertyAsFloat("DC");
            CMainArc = item.GetPropertyAsFloat("KAPR");
            NeckDia = item.GetPropertyAsFloat("BD");
            UseLength = item.GetPropertyAsFloat("LU");
            ZConflict = item.GetPropertyAsFloat("LBX");
            ZNose = item.GetPropertyAsFloat("AZ");
            DMNose = item.GetPropertyAsFloat("DCX");
            CWidth = item.GetPropertyAsFloat("DCN");
            U1 = item.GetProperty("RMPX");
            // Only a positive ZEFP replaces the tooth count from the base fill. Following keeps
            // the base value in either case.
            if(item.GetPropertyAsShort("ZEFP") > 0)
            {
                Teeth = item.GetPropertyAsShort("ZEFP");
            }
        }
    }
}
