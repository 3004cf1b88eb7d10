/*
 * Maps an ISO external boring bar item (ISO type 309_5.6 or the matching MC type) onto the shared
 * turning-holder fields. GetDefaults sets mask 15 with sub-type ESICR. GetData lets the base class
 * read the item, switches to ESICRL for left hand, then lets the MaskNr and MasksSubNr attributes
 * override both. A general property mapping follows, after which the chosen sub-type selects one
 * of three blocks: DIN L and DIN C reset the mask to 5 and remap most geometry, while ESICR and
 * ESICRL only derive the cutting angles.
 */
using System;
using System.Data;
using ISOPartDataProvider;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptTurn_Holder_External_Boring_Bar_309_56 : ptGenericTurningHolder
    {
        public float CWidth { get; set; }
        public float DMMin { get; set; }
        public bool AdjZ { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        public short Teeth { get; set; }
        public string KeyWord { get; set; }
        public string How { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return (item.ClassInfo.ISOType == "309_5.6") || (item.ClassInfo.MCType == "TURN_HOLDER_EXTERNAL_BORING_BAR");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            MaskNr = 15;
            MasksSubNr = Convert.ToInt16(TurnHolderTypeSubType.ESICR);
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Left hand switches to ESICRL before the attribute check, so a positive MasksSubNr
            // attribute still wins over it.
            if (item.GetProperty("HAND") == "L")
                MasksSubNr = Convert.ToInt16(TurnHolderTypeSubType.ESICRL);

            // New ISO 9(or 8) file --> attribute handling
            short localMasksSubNr;
            // A null attribute converts to 0, which leaves the sub-type chosen from HAND in place;
            // MaskNr is read from the attributes only when MasksSubNr is positive.
            localMasksSubNr = Convert.ToInt16(item.GetAttributeValue("MasksSubNr"));
            if (localMasksSubNr > 0)
            {
                MaskNr = Convert.ToInt16(item.GetAttributeValue("MaskNr"));
                MasksSubNr = localMasksSubNr;
            }

            CLength = item.GetPropertyAsFloat("L");
            CArc = item.GetPropertyAsFloat("EPSR");
            UseLength = item.GetPropertyAsFloat("LDRED");
            // Length prefers LF and falls back to OAL; ZInfluence then prefers OHX, then LF, then
            // the Length just computed, so these two lines must stay in this order.
            Length = item.GetPropertyAsFloat("LF") > 0 ? item.GetPropertyAsFloat("LF") : item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("OHX") > 0 ? item.GetPropertyAsFloat("OHX") : item.GetPropertyAsFloat("LF") > 0 ? item.GetPropertyAsFloat("LF") : Length;
            // __attributes handling for ISO files created by Open, Close2
            AdjZ = item.GetProperty("ADJBY") == "1";
            ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
            DMMin = item.GetPropertyAsFloat("DMIN");
            // XInfluence is taken from WFA when present, or else from WF when both WF and B are
            // present, and is negated for left hand in either case; with none of them it keeps its
            // earlier value.
            if (!String.IsNullOrEmpty(item.GetProperty("WFA", throwIfGetDataFails)))
                XInfluence = (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("WFA") * -1 : item.GetPropertyAsFloat("WFA"));
            else if (!String.IsNullOrEmpty(item.GetProperty("WF", throwIfGetDataFails)) && !String.IsNullOrEmpty(item.GetProperty("B", throwIfGetDataFails)))
                XInfluence = (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("WF") * -1 : item.GetPropertyAsFloat("WF"));
            DMNose = item.GetPropertyAsFloat("WF");

            // handling for ISO files created by Open, Close2
            // External boring bar DIN L handling
            if (MasksSubNr == (short)TurnHolderTypeSubType.ESSNR)
            {
                // DIN L: mask 5 and a remap of the cutting, neck, conflict and influence fields
                // from the DIN property names, replacing several values set above.
                MaskNr = 5;
                DMC = item.GetPropertyAsFloat("DC");
                CLength = item.GetPropertyAsFloat("APMX");
                CMainArc = item.GetPropertyAsFloat("KAPR");
                CArc = item.GetPropertyAsFloat("SIG");
                NeckDia = item.GetPropertyAsFloat("DN");
                DMConflict = item.GetPropertyAsFloat("DCONMS");
                ZConflict = item.GetPropertyAsFloat("LBX");
                Length = item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OHN");
                CWidth = item.GetPropertyAsFloat("DCN");
                // Without a positive EFFECTIVE_WIDTH, XInfluence is half of DC, e.g. DC 40 gives
                // 20.
                XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0 ? item.GetPropertyAsFloat("EFFECTIVE_WIDTH") : item.GetPropertyAsFloat("DC") / 2;
                // DMMin and KeyWord both prefer DC when it is positive and fall back to DCN, so
                // they name the same diameter.
                DMMin = item.GetPropertyAsFloat("DC") > 0 ? item.GetPropertyAsFloat("DC") : item.GetPropertyAsFloat("DCN");
                Teeth = item.GetPropertyAsShort("ZEFF") > 0 ? item.GetPropertyAsShort("ZEFF") : (short)1;
                KeyWord = item.GetPropertyAsFloat("DC") > 0 ? item.GetProperty("DC") : item.GetProperty("DCN");
            }


            // External boring bar DIN C handling
            else if (MasksSubNr == (short)TurnHolderTypeSubType.ESBBDINC)
            {
                // DIN C: mask 5 with most fields zeroed, overwriting the values from the general
                // mapping above.
                MaskNr = 5;
                DMC = 0;             // not specified
                CLength = item.GetPropertyAsFloat("APMX");
                CMainArc = 0;        // not specified
                CArc = item.GetPropertyAsFloat("SIG");
                // A positive DN is used; otherwise the value is -2.
                NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") : -2; // not specified
                UseLength = 0;
                DMConflict = 0;      // not specified
                ZConflict = 0;       // not specified
                Length = item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OHN");
                // Without a positive DCN, CWidth is the negated APMX, e.g. APMX 5 gives -5.
                CWidth = item.GetPropertyAsFloat("DCN") > 0 ? item.GetPropertyAsFloat("DCN") : -item.GetPropertyAsFloat("APMX");       // not specified
                XInfluence = 0;      // not specified
                DMMin = 0;           // not specified
                Teeth = item.GetPropertyAsShort("ZEFF") > 0 ? item.GetPropertyAsShort("ZEFF") : (short)1;
                How = item.GetProperty("ASSEMBLY_INFO");             // How the cartriage is fixed, not used
            }

            // handling for other files
            if (MasksSubNr == (short)TurnHolderTypeSubType.ESICR | MasksSubNr == (short)TurnHolderTypeSubType.ESICRL)
            {
                // This block is a separate if, so it runs after the chain above, but it applies
                // only to the two ESICR sub-types. Without a positive FACE_ANGLE, CMainArc is 270
                // minus KAPR and EPSR, e.g. KAPR 95 and EPSR 80 give 95.
                CMainArc = item.GetPropertyAsFloat("FACE_ANGLE") > 0 ? item.GetPropertyAsFloat("FACE_ANGLE") : (270 - item.GetPropertyAsFloat("KAPR") - item.GetPropertyAsFloat("EPSR"));
                CFreeArc = item.GetPropertyAsFloat("KAPR");
            }

        }
    }
}
