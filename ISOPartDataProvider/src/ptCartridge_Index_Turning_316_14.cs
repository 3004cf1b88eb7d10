/*
 * Fills turning-holder fields for ISO type 316_14 or the CARTRIDGE_INDEX_TURNING MC type,
 * converting the KAPR and EPSR angles into the holder's main and free angles.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptCartridge_Index_Turning_316_14 : ptGenericTurningHolder
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "316_14" ||
                   item.ClassInfo.MCType == "CARTRIDGE_INDEX_TURNING";
        }
        
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 182;
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            CLength = item.GetPropertyAsFloat("L");
            Length = item.GetPropertyAsFloat("OAL");
            // Only HAND "L" negates WF; any other HAND keeps it positive.
            XInfluence = item.GetProperty("HAND") == "L" ? -item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF");
            // KAPR 95 gives 85; a KAPR of 0 or less gives 0.
            CMainArc = item.GetPropertyAsFloat("KAPR") > 0 ? 180.0f - item.GetPropertyAsFloat("KAPR") : 0;
            // Both EPSR and KAPR must be positive: EPSR 55 with KAPR 95 gives 30, and any other
            // case gives 0.
            CFreeArc = item.GetPropertyAsFloat("EPSR") > 0 ?
                       item.GetPropertyAsFloat("KAPR") > 0 ? 180.0f - item.GetPropertyAsFloat("EPSR") - item.GetPropertyAsFloat("KAPR") : 0 : 0;
            CArc = item.GetPropertyAsFloat("EPSR");
            DMNose = item.GetPropertyAsFloat("WF");
        }
    }
}
