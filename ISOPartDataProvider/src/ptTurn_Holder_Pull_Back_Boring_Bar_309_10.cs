/*
 * Fills turning-holder fields for ISO type 309_10 or the TURN_HOLDER_PULL_BACK_BORING_BAR MC type,
 * including the Z adjustment flag and range and the DMIN value.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptTurn_Holder_Pull_Back_Boring_Bar_309_10 : ptGenericTurningHolder
    {
        public bool AdjZ { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        public float DMMin { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_10" ||
                   item.ClassInfo.MCType == "TURN_HOLDER_PULL_BACK_BORING_BAR";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 143;
            NameGiving = true;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // Only HAND "L" switches to 282; other values keep the sub number set earlier.
            if (item.GetProperty("HAND") == "L") MasksSubNr = 282;
            CLength = item.GetPropertyAsFloat("L");
            // Without a positive FACE_ANGLE, the angle is 270 minus KAPR minus EPSR; for example,
            // KAPR 95 and EPSR 80 give 95.
            CMainArc = item.GetPropertyAsFloat("FACE_ANGLE") > 0 ? item.GetPropertyAsFloat("FACE_ANGLE") :
                        270.0f - item.GetPropertyAsFloat("KAPR") - item.GetPropertyAsFloat("EPSR");
            CArc = item.GetPropertyAsFloat("EPSR");
            // A positive LH is negated, so 50 gives −50; otherwise LF minus OAL is used, so LF 150
            // with OAL 200 also gives −50.
            UseLength = item.GetPropertyAsFloat("LH") > 0 ?
                        -item.GetPropertyAsFloat("LH") :
                        item.GetPropertyAsFloat("LF") - item.GetPropertyAsFloat("OAL");
            Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("LTA");
            CFreeArc = item.GetPropertyAsFloat("KAPR");
            // Only the exact text "1" turns adjustment on.
            AdjZ = item.GetProperty("ADJBY") == "1";
            ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
            DMMin = item.GetPropertyAsFloat("DMIN");
        }
    }
}
