 /*
  * Covers twist and deep-hole indexable drills: three ISO types, two MC types, and Tooltracer
  * items of ISO type 306_6. GetData reads the item after the base data. A positive DCN sets the
  * mask sub-number to 222 first, and that value then steers DMMin and a final block that overrides
  * width, following count, sort, keyword and AdjDM. Whether DC is present decides if DC or DCN is
  * the main diameter.
  */
 using GalviDex.ISOPartDataProxy;
 using ISOPartDataProvider.Extensions;
 
 namespace ISOPartDataProvider
 {
    class pt306_5m46 : ptGenericDrill
    {
        public short Following { get; set; }
        public float CWidth { get; set; }
        public float DMMax { get; set; }
        public float DMMin { get; set; }
        public bool AdjDM { get; set; }
        public override bool IsMatchingType(IToolItem item)
        {
            // The 306_6 case matches only when dataSource is exactly Tooltracer.
            return item.ClassInfo.ISOType == "306_4_DH" || item.ClassInfo.ISOType == "306_5" || item.ClassInfo.MCType == "DRILL_INDEX_TWIST" || item.ClassInfo.MCType == "DRILL_INDEX_DEEP_HOLE" || (item.GetProperty("dataSource") == "Tooltracer" && item.ClassInfo.ISOType == "306_6");
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 5;
            MasksSubNr = 46;
            Cutter = false;
            WearPart = 0;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            if(item.GetPropertyAsFloat("DCN") > 0)
            {
                // This is set before anything else because DMMin and the final block both test it.
                MasksSubNr = 222;
            }
            // Presence is tested on the raw string, so a DC given as 0 still takes this branch.
            if (!string.IsNullOrEmpty(item.GetProperty("DC")))
            {
                DMC = item.GetPropertyAsFloat("DC");
                // The width is DCN when DCN is positive, otherwise DMIN.
                CWidth = item.GetPropertyAsFloat("DCN") > 0 ? item.GetPropertyAsFloat("DCN") : item.GetPropertyAsFloat("DMIN");
                KeyWord = item.GetProperty("DC");
            }
            else
            {
                DMC = item.GetPropertyAsFloat("DCN");
                CWidth = 0;
                KeyWord = item.GetProperty("DCN");
            }
            // The conflict diameter is the MaxMulti of BDX, DCONMS and DF.
            DMConflict = new float[] { item.GetPropertyAsFloat("BDX"), item.GetPropertyAsFloat("DCONMS"), item.GetPropertyAsFloat("DF") }.MaxMulti();
            CLength = item.GetPropertyAsFloat("LU");
            NeckDia = item.GetPropertyAsFloat("DN");
            // For example, DCN 20 and DC 22 give DMMin 20, while without DCN the result is 22.
            DMMin = MasksSubNr == 222 ? item.GetPropertyAsFloat("DCN") : item.GetPropertyAsFloat("DC");
            DMMax = item.GetPropertyAsFloat("DCX");
            Teeth = item.GetPropertyAsShort("ZEFF");
            // CICT is used when it is positive; otherwise the count falls back to ZEFF, the same
            // value as Teeth.
            Following = item.GetPropertyAsShort("CICT") > 0 ? item.GetPropertyAsShort("CICT") : item.GetPropertyAsShort("ZEFF");
            ZConflict = item.GetPropertyAsFloat("LBX");
            UseLength = item.GetPropertyAsFloat("LN");
            // CArc is set only when SIG is missing or empty; otherwise it keeps whatever the base
            // left.
            if (string.IsNullOrEmpty(item.GetProperty("SIG"))) CArc = 180;
            // Z influence is tried four ways in order. OAL equal to LPR gives OAL minus LS, so
            // 100, 100 and LS 30 give 70. Otherwise LPR alone is used, then OAL minus LS when both
            // exist, and finally LTA plus PL.
            if(item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
            {
                ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");

            }
            else if(!string.IsNullOrEmpty(item.GetProperty("LPR")))
            {
                ZInfluence = item.GetPropertyAsFloat("LPR");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty("OAL")) && !string.IsNullOrEmpty(item.GetProperty("LS")))
            {
                ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            }
            else
            {
                ZInfluence = item.GetPropertyAsFloat("LTA") + item.GetPropertyAsFloat("PL");
            }
            // This block runs last, so for DCN items it overrides the width, following count and
            // keyword set above. The keyword shows the DCN to DCX range, e.g. 20 - 24.
            if(MasksSubNr == 222)
            {
                CWidth = 0;
                Following = 1;
                Sort = "";
                AdjDM = true;
                KeyWord = item.GetProperty("DCN") + " - " + item.GetProperty("DCX");
            }
        }
    }
 }
