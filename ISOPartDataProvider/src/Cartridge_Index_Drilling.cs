/*
 * Maps a tool item whose MC type is exactly CARTRIDGE_INDEX_DRILLING onto the adapter record.
 * GetDefaults selects mask 8 and sub-mask 175 and clears the Adapter flag. GetData reads the base
 * adapter data and then forces the Z influence to 0.
 */
using ISOPartDataProvider.Extensions;

using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class Cartridge_Index_Drilling : ptGenericAdapter
    {
        public float UseLength { get; set; }

        public string KeyWord { get; set; }

        public bool Clutch { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.MCType == "CARTRIDGE_INDEX_DRILLING";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 8;
            this.MasksSubNr = 175;
            this.Adapter = false;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.ZInfluence = 0;
        }
    }
}
