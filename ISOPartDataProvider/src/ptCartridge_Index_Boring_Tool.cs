/*
 * Maps an ISO tool item of the cartridge index boring tool type onto the shared turning-holder
 * fields, plus cartridge fields such as the diameter range, the adjustment range and the tooth
 * count. GetDefaults sets mask 5 with the DIN sub-type. GetData first lets the base class read the
 * item, then picks an OAL-dependent sub-type for dinType 175_12 and fills the fields from the
 * common property names. It then overwrites several of those fields when one of the two OAL
 * sub-types was chosen, so the later blocks depend on the sub-type set at the top of GetData.
 */
using System;
using System.Data;
using ISOPartDataProvider;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptCartridge_Index_Boring_Tool : ptGenericTurningHolder
    {
        public float CWidth { get; set; }
        public float DMMin { get; set; }
        public float DMMax { get; set; }
        public bool AdjZ { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        public short Teeth { get; set; }
        public string KeyWord { get; set; }
        public bool CenterCut { get; set; }
        public short Following { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return (item.ClassInfo.MCType == "CARTRIDGE_INDEX_BORING_TOOL");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 5;
            MasksSubNr = Convert.ToInt16(TurnHolderTypeSubType.CIBNDIN); // DIN
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Converting iso files
            if (item.GetAttributeValue("dinType") == "175_12" && (item.GetPropertyAsFloat("OAL") <= 0))
            {
                // The two dinType checks split on OAL, so at most one applies to a 175_12 item;
                // any other dinType keeps the sub-type already held.
                MasksSubNr = Convert.ToInt16(TurnHolderTypeSubType.CIBNDIN_OAL_Not_OK);
            }

            if (item.GetAttributeValue("dinType") == "175_12" && (item.GetPropertyAsFloat("OAL") > 0))
            {
                MasksSubNr = Convert.ToInt16(TurnHolderTypeSubType.CIBNDIN_OAL_OK);
            }
            CLength = item.GetPropertyAsFloat("L");
            CArc = item.GetPropertyAsFloat("KAPR");
            // A positive DN is doubled and negated, e.g. DN 10 gives -20; a DN of 0 or below gives
            // -2.
            NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") * -2 : -2;
            Length = item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");
            ZInfluence = item.GetPropertyAsFloat("LF") > 0 ? item.GetPropertyAsFloat("LF") : item.GetPropertyAsFloat("LPR");
            XInfluence = 0;
            CWidth = item.GetPropertyAsFloat("DCN");
            // __attributes handling for ISO files created by Open, Close2
            AdjZ = item.GetProperty("ADJBY") == "1";
            ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
            DMMin = item.GetPropertyAsFloat("DMIN");
            // Teeth falls back to 1 when ZEFF is 0 or negative, while Following below keeps the
            // raw ZEFF value.
            Teeth = item.GetPropertyAsShort("ZEFF") > 0 ? item.GetPropertyAsShort("ZEFF") : (short)1;
            // KeyWord here is the raw DMIN text; the sub-type blocks below replace it with a range
            // string.
            KeyWord = item.GetProperty("DMIN");
            Following = item.GetPropertyAsShort("ZEFF");
            CenterCut = item.GetProperty("IsCenterCutting") == "1";

            // handling for other files
            if (MasksSubNr == (short)TurnHolderTypeSubType.CIBNDIN_OAL_Not_OK)
            {
                // These assignments run after the general mapping and replace CLength, ZInfluence,
                // CWidth, DMMin and KeyWord; DMMax is set only in these two blocks.
                CLength = item.GetPropertyAsFloat("LU");
                ZInfluence = item.GetPropertyAsFloat("WF");
                // CWidth becomes the negated L, e.g. L 12 gives -12.
                CWidth = -item.GetPropertyAsFloat("L");
                DMMin = item.GetPropertyAsFloat("DCN");
                DMMax = item.GetPropertyAsFloat("DCX");
                // KeyWord joins the two diameters with " - ", e.g. DCN 20 and DCX 30 give "20 -
                // 30".
                KeyWord = item.GetProperty("DCN") + " - " + item.GetProperty("DCX");
            }

            if (MasksSubNr == (short)TurnHolderTypeSubType.CIBNDIN_OAL_OK)
            {
                CLength = item.GetPropertyAsFloat("LU");
                // Differs from the block above only in taking ZInfluence from LPR instead of WF.
                ZInfluence = item.GetPropertyAsFloat("LPR");
                CWidth = -item.GetPropertyAsFloat("L");
                DMMin = item.GetPropertyAsFloat("DCN");
                DMMax = item.GetPropertyAsFloat("DCX");
                KeyWord = item.GetProperty("DCN") + " - " + item.GetProperty("DCX");
            }
        }
    }
}
