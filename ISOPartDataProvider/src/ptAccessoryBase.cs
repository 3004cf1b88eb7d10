/*
 * Shared base for accessory part types: sets mask number 18 as a default and copies the item's BD
 * property into DMC and OAL into Length.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptAccessoryBase : ISOPartDataBase
    {
        public float DMC { get; set; }
        public float Length { get; set; }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 18;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            DMC = item.GetPropertyAsFloat("BD");
            Length = item.GetPropertyAsFloat("OAL");
        }
    }
}
