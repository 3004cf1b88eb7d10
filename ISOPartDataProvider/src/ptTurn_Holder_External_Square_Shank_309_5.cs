/*
 * Maps an ISO external square-shank holder item (ISO type 309_5 or the matching MC type) onto the
 * shared turning-holder fields: GetDefaults sets sub-type ES_INTNRCL, and GetData copies the
 * length, angle and influence values after the base class has read the item.
 */
using System;
using System.Data;
using ISOPartDataProvider;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptTurn_Holder_External_Square_Shank_309_5 : ptGenericTurningHolder
    {

        public override bool IsMatchingType(IToolItem item)
        {
            // The MC type test is the same one used by ptTurn_Holder_External_Square_Shank_309_51,
            // so an item of that MC type matches both classes.
            return (item.ClassInfo.ISOType == "309_5") || (item.ClassInfo.MCType == "TURN_HOLDER_EXTERNAL_SQUARE_SHANK");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            MasksSubNr = Convert.ToInt16(TurnHolderTypeSubType.ES_INTNRCL);
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            CLength = item.GetPropertyAsFloat("L");
            Length = item.GetPropertyAsFloat("OAL");
            // Without WFA, XInfluence is WF minus half of B, reversed for left hand, e.g. WF 25
            // and B 20 give 15 or -15; with neither source it keeps its earlier value.
            if (!String.IsNullOrEmpty(item.GetProperty("WFA", throwIfGetDataFails)))
                XInfluence = (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("WFA") * -1 : item.GetPropertyAsFloat("WFA"));
            else if (!String.IsNullOrEmpty(item.GetProperty("WF", throwIfGetDataFails)) && !String.IsNullOrEmpty(item.GetProperty("B", throwIfGetDataFails)))
                XInfluence = (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("B") / 2 - item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF") - item.GetPropertyAsFloat("B") / 2);
            CMainArc = item.GetPropertyAsFloat("KAPR");
            CFreeArc = item.GetPropertyAsFloat("FACE_ANGLE");
            CArc = item.GetPropertyAsFloat("EPSR");
            DMNose = item.GetPropertyAsFloat("WF");
        }
    }
}
