 /*
  * Handles two-step 302_6 drills with no positive BD or DN and STANDARD not equal to 1. GetData
  * zeroes the neck and conflict values and reads cut length, step angle, nose diameter and ZNose.
  */
 using GalviDex.ISOPartDataProxy;

 namespace ISOPartDataProvider
 {
    class ptDrill_Solid_Step_302_59 : ptDrill_Solid_Step
    {
        public override bool IsMatchingType(IToolItem item)
        {
            // Differs from the 302_60 class only in the STANDARD test, and from 302_66 in
            // requiring BD and DN to be at most 0.
            return item.ClassInfo.ISOType == "302_6" && item.GetPropertyAsInt("NOS") == 2 && item.GetPropertyAsInt("BD") <= 0 && item.GetPropertyAsInt("DN") <= 0 && item.GetProperty("STANDARD") != "1";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 59;
            WearPart = 0;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            UseLength = 0;
            DMConflict = 0;
            ZConflict = 0;
            Standard = true;
            DMC = item.GetPropertyAsFloat("DC");
            NeckDia = 0;
            CLength = item.GetPropertyAsFloat("LU");
            CFreeArc = item.GetPropertyAsFloat("STA_2");
            DMNose = item.GetPropertyAsFloat("DC_2");
            ZNose = item.GetPropertyAsFloat("SDL");
            // The keyword is the plain DC string, with no step length.
            KeyWord = item.GetProperty("DC");
        }
    }
 }
