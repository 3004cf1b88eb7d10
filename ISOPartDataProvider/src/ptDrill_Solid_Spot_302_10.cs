 /*
  * Fills drill fields for spot drills of ISO type 302_10, with fallbacks when lengths or diameters
  * are missing or not positive. The cutting length computed here also becomes ZNose, and the
  * keyword joins diameter and point angle.
  */
 using System;
 using GalviDex.ISOPartDataProxy;
  using System.Reflection;
 
 namespace ISOPartDataProvider
 {
    class ptDrill_Solid_Spot_302_10 : ptGenericDrill
    {
        public float ZNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "302_10";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 24;
            WearPart = 0;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            DMC = item.GetPropertyAsFloat("DC");
            // Without LU, the cutting length is the cone height of the point: (DC/2)/tan(SIG/2),
            // rounded to three places. For example, DC 10 and SIG 90 give 5. Without SIG it is 0.
            CLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("SIG") > 0 ? (float)Math.Round(item.GetPropertyAsFloat("DC") / 2 / (float)Math.Tan(item.GetPropertyAsFloat("SIG") / 360 * Math.PI),3) : 0;
            CArc = item.GetPropertyAsFloat("SIG");
            // Neck diameter and use length fall back to DC and LCF when DN or LN is not positive.
            NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("DC");
            UseLength = item.GetPropertyAsFloat("LN") > 0 ? item.GetPropertyAsFloat("LN") : item.GetPropertyAsFloat("LCF");
            // DF and LBX overwrite the conflict values only when positive; otherwise the base
            // values stay.
            if (item.GetPropertyAsFloat("DF") > 0) DMConflict = item.GetPropertyAsFloat("DF");
            if (item.GetPropertyAsFloat("LBX") > 0) ZConflict = item.GetPropertyAsFloat("LBX");
            ZNose = CLength;
            // Only the exact string 1 counts as center cutting.
            CenterCut = item.GetProperty("IsCenterCutting") == "1" ? true : false;
            // For example, DC 10 and SIG 90 give the keyword 10 / 90°.
            KeyWord = item.GetProperty("DC") + " / " + item.GetProperty("SIG") + "°";
        }
    }
 }
