 /*
  * Handles two-step 302_6 drills with no positive BD or DN whose STANDARD is 1. It reads diameter,
  * cut length, step angle, nose diameter, ZNose and center cutting, and zeroes neck, use length
  * and conflicts.
  */
 using GalviDex.ISOPartDataProxy;

 namespace ISOPartDataProvider
 {
    class ptDrill_Solid_Step_302_60 : ptDrill_Solid_Step
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "302_6" && item.GetPropertyAsInt("NOS") == 2 && item.GetPropertyAsInt("BD") <= 0 && item.GetPropertyAsInt("DN") <= 0 && item.GetProperty("STANDARD") == "1";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 60;
            WearPart = 0;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            Standard = false;
            // DC_1 is used when DC is not positive.
            DMC = item.GetPropertyAsFloat("DC") > 0 ? item.GetPropertyAsFloat("DC") : item.GetPropertyAsFloat("DC_1");
            NeckDia = 0;
            UseLength = 0;
            DMConflict = 0;
            ZConflict = 0;
            CLength = item.GetPropertyAsFloat("LU");
            CFreeArc = item.GetPropertyAsFloat("STA_2");
            DMNose = item.GetPropertyAsFloat("DC_2");
            ZNose = item.GetPropertyAsFloat("SDL");
            CenterCut = item.GetProperty("IsCenterCutting") == "1" ? true : false;
            // For example, DC 8 and SDL 12 give the keyword 8x12.
            KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("SDL");
        }
    }
 }
