/*
 * Turns insert items into part data with mask 6/223, based on ISOPartDataBase and declaring its
 * own cutter fields instead of using a drill base type. IsMatchingType accepts three ISO/MCType
 * pairs, or an insert with an empty ISOType whose catalogNumber starts with KTIP. GetDefaults
 * marks the insert as a center-cutting cutter. GetData fills the diameter, lengths, angle and
 * tooth count from the item.
 */
using System;
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class ptInsert_KIP : ISOPartDataBase
    {

        public bool Cutter {get;set;}

        public short WearPart {get; set;}

        public float DMC {get; set;}

		public float CLength {get; set;}

        public float Length {get; set;}

        public string KeyWord {get; set;}

        public short Teeth {get; set;}

        public bool CenterCut {get; set;}

        public float CArc {get; set;}

        public float ZInfluence {get; set;}


        public override bool IsMatchingType(IToolItem item)
        {
            return
                (item.GetAttributeValue("productGroup")=="Insert" && item.ClassInfo.ISOType=="" && item.GetAttributeValue("catalogNumber").StartsWith("KTIP")) ||
                item.ClassInfo.ISOType == "203_5" || item.ClassInfo.MCType == "INSERT_DRILL_FLAT_CHIP_FLUTE" ||
                item.ClassInfo.ISOType == "203_6" || item.ClassInfo.MCType == "INSERT_DRILL_FLAT" ||
                item.ClassInfo.ISOType == "203_7" || item.ClassInfo.MCType == "INSERT_DRILL_CHIP_FLUTE";
        }
        
        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 6;
            this.MasksSubNr = 223;
            this.CenterCut =true;
            this.Cutter = true;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // FirstNonZero tries CDI before DC, and each candidate list in this method that ends
            // with 0 uses it as the last entry.
            DMC = new float[] { item.GetPropertyAsFloat("CDI"), item.GetPropertyAsFloat("DC"), 0 }.FirstNonZero();
            // CLength tries LPR, then LF plus PL, then OAL, so LPR 0, LF 20 and PL 3 give 23.
            CLength = new float[] { item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LF") + item.GetPropertyAsFloat("PL"), item.GetPropertyAsFloat("OAL"), 0 }.FirstNonZero();
            this.Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("LPR");
            CArc = item.GetFirstNonEmptyPropertyWithIndex<float>("SIG",1);
            // KeyWord is the text form of the same CDI-then-DC choice used for DMC.
            KeyWord = new float[] { item.GetPropertyAsFloat("CDI"), item.GetPropertyAsFloat("DC") }.FirstNonZero().ToString();
            Teeth = item.GetPropertyAsShort("NOF");
            if(Teeth==0)
                Teeth = 2;
            // Sort is assigned only for this dataSource value, joining GRADE and COATN with " / ".
            // For other items it keeps whatever the base left.
            if (item.GetProperty("dataSource") == "Tooltracer")
            {
                Sort = $"{item.GetProperty("GRADE")} / {item.GetProperty("COATN")}";
            }
        }
    }
}
