 /*
  * Handles three-step 302_6 drills, where NOS is 3. GetData reads the item after the base data and
  * may switch the mask sub-number from 187 to 212. Besides the shared step fields, it fills
  * CMainArc from STA_3, neck diameter from DC_3 and use length from SDL_2.
  */
 using GalviDex.ISOPartDataProxy;

 namespace ISOPartDataProvider
 {
    class ptDrill_Solid_Step_302_6187 : ptDrill_Solid_Step
    {
        public float CMainArc { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "302_6" && item.GetPropertyAsInt("NOS") == 3;
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 187;
            WearPart = 0;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // For example, STA_3 140 against LU 30 selects sub-number 212, while STA_3 equal to LU
            // keeps 187.
            if(item.GetPropertyAsFloat("STA_3") > item.GetPropertyAsFloat("LU"))
            MasksSubNr = 212;
            DMC = item.GetPropertyAsFloat("DC") > 0 ? item.GetPropertyAsFloat("DC") : item.GetPropertyAsFloat("DC_1");
            CLength = item.GetPropertyAsFloat("LU");
            CMainArc = item.GetPropertyAsFloat("STA_3");
            // Standard is true unless the STANDARD property is exactly 1.
            Standard = (item.GetProperty("STANDARD") != "1");
            NeckDia = item.GetPropertyAsFloat("DC_3");
            UseLength = item.GetPropertyAsFloat("SDL_2");
            if (item.GetPropertyAsFloat("DF") > 0) DMConflict = item.GetPropertyAsFloat("DF");
            if (item.GetPropertyAsFloat("LBX") > 0) ZConflict = item.GetPropertyAsFloat("LBX");
            CFreeArc = item.GetPropertyAsFloat("STA_2");
            DMNose = item.GetPropertyAsFloat("DC_2");
            // SDL is used when positive, otherwise SDL_1.
            ZNose = item.GetPropertyAsFloat("SDL") > 0 ? item.GetPropertyAsFloat("SDL") : item.GetPropertyAsFloat("SDL_1");
            CenterCut = item.GetProperty("IsCenterCutting") == "1" ? true : false;
            KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("SDL");
        }
    }
 }
