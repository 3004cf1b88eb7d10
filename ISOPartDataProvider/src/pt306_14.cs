/*
 * Fills ptGenericDrill part data for items of ISO type 306_14 or MCType DRILL_INDEX_TWIST_BLADES,
 * with mask 5/294 and Following 1 set after the base defaults. GetData reads the diameters
 * directly. Nearly every length (ZConflict, UseLength, Length, CLength and each ZInfluence case)
 * goes through IToolItemExtensions.RemoveBladeLength together with the item's LPR and LATTH
 * values, so all of them share the same adjustment.
 */
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;


namespace ISOPartDataProvider
{
    internal class pt306_14 : ptGenericDrill
    {
        public short Following { get; set; }

        public float DMMax { get; set; }

        public float DMMin { get; set; }

        public float CWidth { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "306_14" || item.ClassInfo.MCType == "DRILL_INDEX_TWIST_BLADES";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 5;
            this.MasksSubNr = 294;
            this.Cutter = false;
            this.WearPart = 0;
            this.Following = 1;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // Whether the DC string is empty chooses both DMC and the first part of KeyWord. DC
            // "20" with DCX "25" gives "20-25", and without DC the DCN string takes its place.
            if (!string.IsNullOrEmpty(item.GetProperty("DC")))
            {
                this.DMC = item.GetPropertyAsFloat("DC");
                this.KeyWord = item.GetProperty("DC") + "-" + item.GetProperty("DCX");
            }
            else
            {
                this.DMC = item.GetPropertyAsFloat("DCN");
                this.KeyWord = item.GetProperty("DCN") + "-" + item.GetProperty("DCX");
            }
            this.NeckDia = item.GetPropertyAsFloat("DN");
            this.DMConflict = new float[] { item.GetPropertyAsFloat("BDX"), item.GetPropertyAsFloat("DCONMS"), item.GetPropertyAsFloat("DF") }.MaxMulti();
            // LBX is used when it is positive, otherwise the AvgNonZero result over LCF and LU;
            // either value then goes through RemoveBladeLength. UseLength below follows the same
            // pattern, with LN in place of LBX.
            this.ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("LBX"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH")) : (float)IToolItemExtensions.RemoveBladeLength(new float[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero(), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH"));
            this.UseLength = item.GetPropertyAsFloat("LN") > 0 ? (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("LN"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH")) : (float)IToolItemExtensions.RemoveBladeLength(new float[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero(), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH"));
            // DMMin tests DC as a number, while DMC above tests the DC string. A DC present as "0"
            // therefore leaves DMC at 0 but takes DMMin from DCN.
            this.DMMin = item.GetPropertyAsFloat("DC") > 0 ? item.GetPropertyAsFloat("DC") : item.GetPropertyAsFloat("DCN");
            this.DMMax = item.GetPropertyAsFloat("DCX");
            this.Teeth = item.GetPropertyAsShort("ZEFF");
            this.Length = (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("OAL"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH"));
            // The first non-empty string among LU, LUX and LCF supplies CLength, in that order.
            // LCF is used without its own check.
            if (!string.IsNullOrEmpty(item.GetProperty("LU")))
            {
                this.CLength = (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("LU"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH"));
            }
            else if (!string.IsNullOrEmpty(item.GetProperty("LUX")))
            {
                this.CLength = (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("LUX"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH"));
            }
            else
            {
                this.CLength = (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH"));
            }
            // CArc is fixed at 0 for this type, whatever angle the item holds.
            this.CArc = 0;
            // The ZInfluence order is OAL minus LS when OAL is nonzero and equals LPR, then LPR if
            // its string is non-empty, then OAL minus LS if both strings are non-empty, else LTA
            // plus PL. Each result goes through RemoveBladeLength, including the second case,
            // where LPR is both the value and the second argument.
            if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
            {
                this.ZInfluence = (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH"));
            }
            else if (!string.IsNullOrEmpty(item.GetProperty("LPR")))
            {
                this.ZInfluence = (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH"));
            }
            else if (!string.IsNullOrEmpty(item.GetProperty("OAL")) && !string.IsNullOrEmpty(item.GetProperty("LS")))
            {
                this.ZInfluence = (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH"));
            }
            else
            {
                this.ZInfluence = (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("LTA") + item.GetPropertyAsFloat("PL"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH"));
            }
        }
    }
}
