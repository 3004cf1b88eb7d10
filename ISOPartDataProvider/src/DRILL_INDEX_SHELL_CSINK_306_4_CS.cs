 /*
  * Maps tool items whose ISO type is 306_4_CS or whose MC type is DRILL_INDEX_SHELL_CSINK onto the
  * generic drill fields. IsMatchingType picks the item. GetDefaults sets a fixed mask sub-number
  * and flags after the base defaults. GetData reads properties after the base data, so every value
  * set here replaces whatever the base assigned.
  */
 using System;
 using System.Linq;
 using GalviDex.ISOPartDataProxy;
 using ISOPartDataProvider.Extensions;

 namespace ISOPartDataProvider
 {
    class DRILL_INDEX_SHELL_CSINK_306_4_CS : ptGenericDrill
    {
        public float CWidth { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // Either test is enough, so an item with another ISO type still matches through its MC
            // type.
            return item.ClassInfo.ISOType == "306_4_CS" || item.ClassInfo.MCType == "DRILL_INDEX_SHELL_CSINK";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 246;
            WearPart = 0;
            Cutter = false;
            NameGiving = false;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // Candidate properties are packed into an array and reduced by FirstNonZero. The array
            // order is the order they are offered in, and the same shape repeats below.
            DMC = new float[] { item.GetPropertyAsFloat("DCX"), item.GetPropertyAsFloat("DC_2"), item.GetPropertyAsFloat("DC_1"), item.GetPropertyAsFloat("BDX") }.FirstNonZero();
            CLength = item.GetPropertyAsFloat("PL");
            CArc = new float[] { item.GetPropertyAsFloat("STA"), item.GetPropertyAsFloat("SIG") }.FirstNonZero();
            NeckDia = new float[] { item.GetPropertyAsFloat("BD"), item.GetPropertyAsFloat("DN") }.FirstNonZero();
            UseLength = new float[] { item.GetPropertyAsFloat("LB"), item.GetPropertyAsFloat("LN") }.FirstNonZero();
            // ZConflict uses exactly the same LB then LN candidates as UseLength.
            ZConflict = new float[] { item.GetPropertyAsFloat("LB"), item.GetPropertyAsFloat("LN") }.FirstNonZero();
            // These two take the larger of two properties; for example, BDX 12 and BD 10 give 12.
            DMConflict = Math.Max(item.GetPropertyAsFloat("BDX"), item.GetPropertyAsFloat("BD"));
            ZInfluence = Math.Max(item.GetPropertyAsFloat("OAL"), item.GetPropertyAsFloat("LF"));
            // CWidth comes from DC, which is not among the DMC candidates above.
            CWidth = item.GetPropertyAsFloat("DC");
        }
    }
 }
