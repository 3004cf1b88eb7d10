 /*
  * Fills drill fields for items of ISO type 303_14: mask sub-number 24 and no wear part by
  * default, then cutting length, arc, neck diameter and ZNose, each read after the base class has
  * run.
  */
 using GalviDex.ISOPartDataProxy;

 namespace ISOPartDataProvider
 {
    class pt303_14 : ptGenericDrill
    {
        public float ZNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "303_14";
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
            CLength = item.GetPropertyAsFloat("APMX");
            CArc = item.GetPropertyAsFloat("PRFA");
            NeckDia = item.GetPropertyAsFloat("DN");
            // ZNose is the only field this class adds, and it comes from LH.
            ZNose = item.GetPropertyAsFloat("LH");
        }
    }
 }
