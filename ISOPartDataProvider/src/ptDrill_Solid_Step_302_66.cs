 /*
  * Handles two-step 302_6 drills where BD or DN is positive, the case the 302_59 and 302_60
  * classes leave out. GetData fills diameters with fallbacks, reads use length, conflicts, step
  * angle, nose diameter and ZNose, and builds a DC x SDL keyword.
  */
 using GalviDex.ISOPartDataProxy;

 namespace ISOPartDataProvider
 {
  class ptDrill_Solid_Step_302_66 : ptDrill_Solid_Step
  { 
        public override bool IsMatchingType(IToolItem item)
        {
            // There is no STANDARD test here, so any STANDARD value matches once BD or DN is
            // positive.
            return item.ClassInfo.ISOType == "302_6" && item.GetPropertyAsInt("NOS") == 2 && (item.GetPropertyAsInt("BD") > 0 || item.GetPropertyAsInt("DN") > 0);
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 66;
            WearPart = 0;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            DMC = item.GetPropertyAsFloat("DC") > 0 ? item.GetPropertyAsFloat("DC") : item.GetPropertyAsFloat("DC_1");
            // Neck diameter falls back to DC_2, which also feeds DMNose below.
            NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("DC_2");
            Standard = item.GetProperty("STANDARD") != "1";
            UseLength = item.GetPropertyAsFloat("LN");
            // The conflict values change only when DF or LBX is positive.
            if (item.GetPropertyAsFloat("DF") > 0) DMConflict = item.GetPropertyAsFloat("DF");
            if (item.GetPropertyAsFloat("LBX") > 0) ZConflict = item.GetPropertyAsFloat("LBX");
            CLength = item.GetPropertyAsFloat("LU");
            CFreeArc = item.GetPropertyAsFloat("STA_2");
            DMNose = item.GetPropertyAsFloat("DC_2");
            ZNose = item.GetPropertyAsFloat("SDL") > 0 ? item.GetPropertyAsFloat("SDL") : item.GetPropertyAsFloat("SDL_1");
            CenterCut = item.GetProperty("IsCenterCutting") == "1" ? true : false;
            KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("SDL");
        }
  }
 }
