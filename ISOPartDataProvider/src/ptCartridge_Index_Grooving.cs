/*
 * Fills turning-holder fields for the CARTRIDGE_INDEX_AXIAL_GROOVING and
 * CARTRIDGE_INDEX_EXTERNAL_GROOVING_PARTING MC types. GetData always sets the sub number from
 * HAND, so the 288 from GetDefaults is replaced on every call, and HAND also sets the sign of
 * XInfluence.
 */
using ISOPartDataProvider.Extensions;
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class ptCartridge_Index_Grooving : ptGenericTurningHolder
    {
        public float CWidth { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.MCType == "CARTRIDGE_INDEX_AXIAL_GROOVING" ||
                   item.ClassInfo.MCType == "CARTRIDGE_INDEX_EXTERNAL_GROOVING_PARTING";
        }
        
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 288;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // HAND "L" gives 152 and "R" gives 288; any other value, including none, gives 232.
            MasksSubNr = item.GetProperty("HAND") == "L" ? (short)152 : item.GetProperty("HAND") == "R" ? (short)288 : (short)232;
            CLength = item.GetPropertyAsFloat("L");
            // Both fields take the larger of CDX and APMX; for example, CDX 5 and APMX 3 give 5.
            UseLength = Math.Max(item.GetPropertyAsFloat("CDX"), item.GetPropertyAsFloat("APMX"));
            ZNose = Math.Max(item.GetPropertyAsFloat("CDX"), item.GetPropertyAsFloat("APMX"));
            Length = item.GetPropertyAsFloat("OAL");
            CWidth = item.GetPropertyAsFloat("CW");
            // This is the FirstNonZero result over WFS and then WF; a left hand negates it, so a
            // value of 12 becomes −12.
            XInfluence = item.GetProperty("HAND") == "L" ?
                         -new float[] { item.GetPropertyAsFloat("WFS"), item.GetPropertyAsFloat("WF") }.FirstNonZero() :
                          new float[] { item.GetPropertyAsFloat("WFS"), item.GetPropertyAsFloat("WF") }.FirstNonZero();
        }
    }
}
