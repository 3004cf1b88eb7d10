/*
 * Maps an ISO external square-shank holder item (ISO type 309_5.1 or the matching MC type) onto
 * the shared turning-holder fields, plus an adjustment range, a corner radius and a keyword.
 * GetData lets the base class read the item, lets a positive MasksSubNr attribute replace the
 * default ES_INTZKDCE sub-type, and fills the fields common to all sub-types. It then runs at most
 * one block from an else-if chain keyed on the sub-type, covering the DIN S, D, E, F and R
 * variants and the Fmod S, D, CY, B and E variants. Each block overwrites some of the common
 * values, and a sub-type with no block keeps them as set.
 */
using System;
using System.Data;
using ISOPartDataProvider;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptTurn_Holder_External_Square_Shank_309_51 : ptGenericTurningHolder
    {
        public string U4 { get; set; }
        public bool AdjZ { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        public float CRadius { get; set; }
        public string KeyWord { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // The MC type test matches ptTurn_Holder_External_Square_Shank_309_5 too, so an item
            // of that MC type is accepted by both classes.
            return (item.ClassInfo.ISOType == "309_5.1") || (item.ClassInfo.MCType == "TURN_HOLDER_EXTERNAL_SQUARE_SHANK");
        }
        public override void GetDefaults()
        {
            base.GetDefaults();

            MasksSubNr = Convert.ToInt16(TurnHolderTypeSubType.ES_INTZKDCE);
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            short localMasksSubNr;
            base.GetData(item);

            // New ISO 9(or 8) file --> attribute handling
            localMasksSubNr = Convert.ToInt16(item.GetAttributeValue("MasksSubNr"));
            // Only MasksSubNr is taken from the attributes in this class, not MaskNr; a zero or
            // null attribute keeps the default sub-type.
            if (localMasksSubNr > 0)
                MasksSubNr = localMasksSubNr;

            CLength = item.GetPropertyAsFloat("L");
            // Length prefers LF and falls back to OAL.
            Length = (item.GetPropertyAsFloat("LF") > 0 ? item.GetPropertyAsFloat("LF") : item.GetPropertyAsFloat("OAL"));
            // XInfluence takes WFA, with its sign flipped for left hand, or else WF minus half of
            // B, reversed for left hand; the DIN S and Fmod blocks below may replace it.
            if (!String.IsNullOrEmpty(item.GetProperty("WFA", throwIfGetDataFails)))
                XInfluence = (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("WFA") * -1 : item.GetPropertyAsFloat("WFA"));
            else if (!String.IsNullOrEmpty(item.GetProperty("WF", throwIfGetDataFails)) && !String.IsNullOrEmpty(item.GetProperty("B", throwIfGetDataFails)))
                XInfluence = (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("B") / 2 - item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF") - item.GetPropertyAsFloat("B") / 2);
            // CArc must be set before the DIN E block, which derives CMainArc from it.
            CArc = item.GetPropertyAsFloat("EPSR");
            DMNose = item.GetPropertyAsFloat("WF");

            // __attributes handling for ISO files created by Open, Close2

            AdjZ = item.GetProperty("ADJBY") == "1";
            ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
            // Square Shank DIN S

            if (MasksSubNr == (short)TurnHolderTypeSubType.ES_INTNRCL | MasksSubNr == (short)TurnHolderTypeSubType.ES_INTZKDCL)
            {
                // DIN S prefers LPR over LTA for ZInfluence, the reverse of every other block in
                // this chain.
                ZInfluence = (item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA"));
                CMainArc = item.GetPropertyAsFloat("KAPR");
                CFreeArc = item.GetPropertyAsFloat("FACE_ANGLE");
                // For ES_INTZKDCL with WF and B present, XInfluence is half of B minus WF
                // regardless of HAND, e.g. B 20 and WF 25 give -15, replacing any WFA value set
                // above.
                if (MasksSubNr == (short)TurnHolderTypeSubType.ES_INTZKDCL && !String.IsNullOrEmpty(item.GetProperty("WF", throwIfGetDataFails)) && !String.IsNullOrEmpty(item.GetProperty("B", throwIfGetDataFails)))
                    XInfluence = item.GetPropertyAsFloat("B") / 2 - item.GetPropertyAsFloat("WF");
            }

            // Square Shank DIN D
            else if (MasksSubNr == (short)TurnHolderTypeSubType.ES_INTNRCD | MasksSubNr == (short)TurnHolderTypeSubType.ES_INTZKDCD)
            {
                ZInfluence = (item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR"));
                CMainArc = item.GetPropertyAsFloat("KAPR");
            }


            // Square Shank DIN E
            else if (MasksSubNr == (short)TurnHolderTypeSubType.ES_INTNRCE | MasksSubNr == (short)TurnHolderTypeSubType.ES_INTZKDCE)
            {
                ZInfluence = (item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR"));
                CFreeArc = item.GetPropertyAsFloat("KAPR");
                // Without a positive FACE_ANGLE, CMainArc is 270 minus KAPR and EPSR, e.g. KAPR 93
                // and EPSR 55 give 122.
                CMainArc = item.GetPropertyAsFloat("FACE_ANGLE") > 0 ? item.GetPropertyAsFloat("FACE_ANGLE") : 270 - CFreeArc - CArc;
                // Square Shank DIN F
            }
            else if (MasksSubNr == (short)TurnHolderTypeSubType.ES_INTNRCF | MasksSubNr == (short)TurnHolderTypeSubType.ES_INTZKDCF)
            {
                ZInfluence = (item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR"));
                CMainArc = item.GetPropertyAsFloat("KAPR");
                // DIN F: NeckDia comes from BDRED and DMConflict from the shank width B.
                NeckDia = item.GetPropertyAsFloat("BDRED");
                DMConflict = item.GetPropertyAsFloat("B");

            }


            // Square Shank DIN R
            else if (MasksSubNr == (short)TurnHolderTypeSubType.ES_INTNRCR)
            {
                // DIN R has a single sub-type; it defaults CMainArc to 90 and CFreeArc to 180 when
                // those properties are not positive, and it clears DMNose, replacing the WF value
                // set above.
                ZInfluence = (item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR"));
                CMainArc = item.GetPropertyAsFloat("KAPR") > 0 ? item.GetPropertyAsFloat("KAPR") : 90f;
                NeckDia = item.GetPropertyAsFloat("BDRED");
                ZNose = item.GetPropertyAsFloat("CDX");
                CFreeArc = item.GetPropertyAsFloat("FACE_ANGLE") > 0 ? item.GetPropertyAsFloat("FACE_ANGLE") : 180f;
                DMNose = 0; // not specified
                // CRadius is set only in this block and in the Fmod blocks other than Fmod E.
                CRadius = item.GetPropertyAsFloat("RE");
            }



            // Square Shank DIN S Fmod, uses re, cdx
            else if (MasksSubNr == (short)TurnHolderTypeSubType.FMOD_INTNRCL | MasksSubNr == (short)TurnHolderTypeSubType.FMOD_INTZKDCL)
            {
                // Fmod S: ZNose comes from LH rather than CDX.
                UseLength = 0;
                CRadius = item.GetPropertyAsFloat("RE");
                CMainArc = item.GetPropertyAsFloat("KAPR") > 0 ? item.GetPropertyAsFloat("KAPR") : 90f;
                NeckDia = item.GetPropertyAsFloat("BDRED");
                ZInfluence = (item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR"));
                ZNose = item.GetPropertyAsFloat("LH");
                CFreeArc = item.GetPropertyAsFloat("FACE_ANGLE") > 0 ? item.GetPropertyAsFloat("FACE_ANGLE") : 180f;
                // Without a positive EFFECTIVE_WIDTH, XInfluence also subtracts the corner radius:
                // for right hand, WF 25, B 20 and RE 0.8 give 25 - 10 - 0.8 = 14.2, and for left
                // hand 10 + 0.8 - 25 = -14.2.
                XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0 ? (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("EFFECTIVE_WIDTH") * -1 : item.GetPropertyAsFloat("EFFECTIVE_WIDTH")) : (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("B") / 2 + item.GetPropertyAsFloat("RE") - item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF") - item.GetPropertyAsFloat("B") / 2 - item.GetPropertyAsFloat("RE"));
                // KeyWord is R followed by the raw RE text, e.g. "R0.8".
                KeyWord = "R" + item.GetProperty("RE");


            }


            // Square Shank DIN D Fmod, uses re, lta
            else if (MasksSubNr == (short)TurnHolderTypeSubType.FMOD_INTNRCD | MasksSubNr == (short)TurnHolderTypeSubType.FMOD_INTZKDCD)
            {
                CRadius = item.GetPropertyAsFloat("RE");
                CMainArc = item.GetPropertyAsFloat("KAPR") > 0 ? item.GetPropertyAsFloat("KAPR") : 90f;
                ZInfluence = (item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR"));
                // Same XInfluence rule as Fmod S, but without the RE term.
                XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0 ? (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("EFFECTIVE_WIDTH") * -1 : item.GetPropertyAsFloat("EFFECTIVE_WIDTH")) : (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("B") / 2 - item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF") - item.GetPropertyAsFloat("B") / 2);
                KeyWord = "R" + item.GetProperty("RE");

            }


            // Square Shank DIN CY Fmod, uses b, bdred, lpr
            else if (MasksSubNr == (short)TurnHolderTypeSubType.FMOD_INTNRCY)
            {
                // Fmod CY has a single sub-type; it zeroes XInfluence and DMNose and leaves
                // CMainArc and CFreeArc untouched.
                NeckDia = item.GetPropertyAsFloat("BDRED");
                DMConflict = item.GetPropertyAsFloat("B");
                ZInfluence = (item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR"));
                XInfluence = 0;
                DMNose = 0;
                CRadius = item.GetPropertyAsFloat("RE");

            }


            // Square Shank DIN B Fmod, uses re, cdx, lpr, b, bdred
            else if (MasksSubNr == (short)TurnHolderTypeSubType.FMOD_INTNRCB | MasksSubNr == (short)TurnHolderTypeSubType.FMOD_INTZKDCB)
            {
                CRadius = item.GetPropertyAsFloat("RE");
                CMainArc = item.GetPropertyAsFloat("KAPR");
                NeckDia = item.GetPropertyAsFloat("BDRED");
                DMConflict = item.GetPropertyAsFloat("B");
                // Besides Fmod E, Fmod B is the only Fmod block that fills ZConflict, taking it
                // from LDRED.
                ZConflict = item.GetPropertyAsFloat("LDRED");
                ZInfluence = (item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR"));
                ZNose = item.GetPropertyAsFloat("CDX");
                XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0 ? (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("EFFECTIVE_WIDTH") * -1 : item.GetPropertyAsFloat("EFFECTIVE_WIDTH")) : (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("B") / 2 - item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF") - item.GetPropertyAsFloat("B") / 2);

            }


            // Square Shank DIN E Fmod, uses b, bdred, LDRED, cdx, kapr
            else if (MasksSubNr == (short)TurnHolderTypeSubType.FMOD_INTNRCE | MasksSubNr == (short)TurnHolderTypeSubType.FMOD_INTZKDCE)
            {

                NeckDia = item.GetPropertyAsFloat("BDRED");
                DMConflict = item.GetPropertyAsFloat("B");
                ZConflict = item.GetPropertyAsFloat("LDRED");
                ZInfluence = (item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR"));
                ZNose = item.GetPropertyAsFloat("CDX");
                // Fmod E sets CFreeArc from KAPR but, unlike DIN E, does not derive CMainArc.
                CFreeArc = item.GetPropertyAsFloat("KAPR");
                XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0 ? (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("EFFECTIVE_WIDTH") * -1 : item.GetPropertyAsFloat("EFFECTIVE_WIDTH")) : (item.GetProperty("HAND") == "L" ? item.GetPropertyAsFloat("B") / 2 - item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF") - item.GetPropertyAsFloat("B") / 2);
            }
        }

    }
}
