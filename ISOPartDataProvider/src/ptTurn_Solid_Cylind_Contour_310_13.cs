/*
 * Fills turning-holder fields for ISO type 310_13 or the TURN_SOLID_CYLIND_CONTOUR MC type.
 * GetData chooses the sub number from HAND, sets the sign of XInfluence by hand and derives the
 * free angle from the first usable angle property.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptTurn_Solid_Cylind_Contour_310_13 : ptGenericTurningHolder
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "310_13" ||
                   item.ClassInfo.MCType == "TURN_SOLID_CYLIND_CONTOUR";
        }
        
        public override void GetDefaults()
        {
            base.GetDefaults();
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // HAND "L" gives 194; anything else, including none, gives 130.
            MasksSubNr = item.GetProperty("HAND") == "L" ? (short)194 : (short)130;
            CLength = item.GetPropertyAsFloat("L");
            Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("OHX");
            XInfluence = item.GetProperty("HAND") == "L" ? -item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF");
            CMainArc = item.GetPropertyAsFloat("KAPR");
            // PSIR is used when nonzero, otherwise PSIRR. A positive value has 90 added, and a
            // negative one is subtracted from 90, so 5 and −5 both give 95. If both are 0, the
            // angle falls back to 180 − EPSR − KAPR when EPSR and KAPR are both positive, and to 0
            // otherwise.
            CFreeArc = item.GetPropertyAsFloat("PSIR") > 0 ? item.GetPropertyAsFloat("PSIR") + 90 :
                       item.GetPropertyAsFloat("PSIR") < 0 ? 90 - item.GetPropertyAsFloat("PSIR") :
                       item.GetPropertyAsFloat("PSIRR") > 0 ? item.GetPropertyAsFloat("PSIRR") + 90 :
                       item.GetPropertyAsFloat("PSIRR") < 0 ? 90 - item.GetPropertyAsFloat("PSIRR") : 
                       item.GetPropertyAsFloat("EPSR") > 0 ? item.GetPropertyAsFloat("KAPR") > 0 ? 180.0f - item.GetPropertyAsFloat("EPSR") - item.GetPropertyAsFloat("KAPR") : 0 : 0;
            CArc = item.GetPropertyAsFloat("EPSR");
            DMNose = item.GetPropertyAsFloat("WF");
        }
    }
}
