/*
 * Fills ptGenericDrill part data for items of ISO type 306_4_ST or MCType DRILL_INDEX_STEP_BLADES,
 * with mask 5 and sub-number 247 fixed in GetDefaults. GetData chooses between alternative
 * properties, some by whether a string is empty and some by whether a number is positive. It
 * passes the nose position, ZConflict, the two cut lengths and each ZInfluence case through
 * IToolItemExtensions.RemoveBladeLength with the item's LPR and LATTH values.
 */
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class pt306_4_STm247 : ptGenericDrill
    {
        public short Following { get; set; }

        public float CMainArc { get; set; }

        public float ZNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "306_4_ST" || item.ClassInfo.MCType == "DRILL_INDEX_STEP_BLADES";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 5;
            this.MasksSubNr = 247;
            this.Cutter = false;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            if (!string.IsNullOrEmpty(item.GetProperty("DC")))
            {
                this.DMC = item.GetPropertyAsFloat("DC");
                this.KeyWord = item.GetProperty("DC");
            }
            else
            {
                this.DMC = item.GetPropertyAsFloat("DCN");
                this.KeyWord = item.GetProperty("DCN");
            }
            // A non-empty SDL string wins even when it parses to 0. SDL_1 is consulted only
            // without SDL, and a non-positive SDL_1 leaves ZNose at 0 without calling
            // RemoveBladeLength. PL is added before the adjustment, so SDL 15 with PL 2 passes 17.
            if (!string.IsNullOrEmpty(item.GetProperty("SDL")))
            {
                this.ZNose = (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("SDL") + item.GetPropertyAsFloat("PL"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH"));
            }
            else
            {
                this.ZNose = item.GetPropertyAsFloat("SDL_1") > 0 ? (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("SDL_1") + item.GetPropertyAsFloat("PL"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH")) : 0;
            }
            // The choice is made by string presence, so a CICT present as "0" still sets Following
            // to 0 without falling back to CICT_1.
            if (!string.IsNullOrEmpty(item.GetProperty("CICT")))
            {
                this.Following = item.GetPropertyAsShort("CICT");
            }
            else
            {
                this.Following = item.GetPropertyAsShort("CICT_1");
            }
            this.Teeth = item.GetPropertyAsShort("ZEFF");
            // A positive LF takes priority, then a positive LBX, then the AvgNonZero result over
            // LCF and LU. Whichever is chosen is adjusted by RemoveBladeLength.
            this.ZConflict = item.GetPropertyAsFloat("LF") > 0 ? (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("LF"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH")) :
                (item.GetPropertyAsFloat("LBX") > 0 ? (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("LBX"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH")) :
                (float)IToolItemExtensions.RemoveBladeLength(new float[] { item.GetPropertyAsFloat("LCF"), item.GetPropertyAsFloat("LU") }.AvgNonZero(), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH")));
            
            this.CMainArc = item.GetPropertyAsFloat("STA");
            // DMConflict comes from BDX alone, with no fallback to DCONMS or DF.
            this.DMConflict = item.GetPropertyAsFloat("BDX");
            // Both lengths add PL before the adjustment and are 0 when their base value is not
            // positive. LU 30 with PL 2 passes 32, while LU 0 gives 0.
            this.CLength = item.GetPropertyAsFloat("LU") > 0 ? (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("LU") + item.GetPropertyAsFloat("PL"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH")) : 0;
            this.UseLength = item.GetPropertyAsFloat("LCF") > 0 ? (float)IToolItemExtensions.RemoveBladeLength(item.GetPropertyAsFloat("LCF") + item.GetPropertyAsFloat("PL"), item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LATTH")) : 0;
            // ZInfluence follows this order: OAL minus LS when OAL is nonzero and equals LPR, then
            // a non-empty LPR, then OAL minus LS when both strings are present, else LTA plus PL.
            // Each result is adjusted with LPR and LATTH.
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
