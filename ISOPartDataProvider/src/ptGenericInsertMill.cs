/*
 * Serves as the base for the insert-milling mappings. GetDefaults sets the mask number and flags.
 * GetData fills most shared fields from an item, with OAL as the starting value for every length
 * and DC for the diameter and width. The derived mappings call base.GetDefaults and base.GetData
 * first and then overwrite only the fields their tool type needs, so the values set here are the
 * fallbacks they inherit.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptGenericInsertMill : ISOPartDataBase
    {
        public bool NameGiving { get; set; }
        public bool Cutter { get; set; }
        public float DMC { get; set; }
        
        public float CLength { get; set; }
        public float Length { get; set; }
        public float ZInfluence { get; set; }
        public string KeyWord { get; set; }
        public short Teeth { get; set; }
        public float NeckDia { get; set; }
        public float UseLength { get; set; }
        public float ZConflict { get; set; }
        public float CWidth { get; set; }
        public float DMConflict { get; set; }
        public short Following { get; set; }
        public float ZNose { get; set; }
        public bool CenterCut { get; set; }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 3;
            NameGiving = true;
            Cutter = false;
            // GetData never sets ZNose, so this reset is its only starting value; derived classes
            // that read AZ overwrite it only when AZ is positive.
            ZNose = 0;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            DMC = item.GetPropertyAsFloat("DC");
            // BDX wins whenever its text is non-empty, even if that text converts to 0.
            NeckDia = !string.IsNullOrEmpty(item.GetProperty("BDX")) ? item.GetPropertyAsFloat("BDX") : item.GetPropertyAsFloat("BD");
            UseLength = item.GetPropertyAsFloat("OAL");
            CLength = item.GetPropertyAsFloat("APMX");
            Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("OAL");
            // DC 50 gives 45.00.
            CWidth = (float)System.Math.Round(item.GetPropertyAsFloat("DC") * 0.9, 2);
            DMConflict = item.GetPropertyAsFloat("DHUB");
            ZConflict = item.GetPropertyAsFloat("OAL");
            KeyWord = item.GetProperty("DC");
            // NOF is tested as text, so a NOF of 0 still wins over CICT for both counts.
            if (!string.IsNullOrEmpty(item.GetProperty("NOF")))
            {
                Following = item.GetPropertyAsShort("NOF");
                Teeth = item.GetPropertyAsShort("NOF");
            }
            else
            {
                Following = item.GetPropertyAsShort("CICT");
                Teeth = item.GetPropertyAsShort("CICT");
            }
            CenterCut = item.GetProperty("IsCenterCutting") == "1";
        }
    }
}
