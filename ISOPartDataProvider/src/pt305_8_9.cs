/*
 * Handles items whose MCType is ROTATING_BORING_ROUGH_HEAD and fills ptGenericDrill part data from
 * them under mask 5 and sub-number 254. GetDefaults runs the base defaults and then sets its own
 * mask and flags over them. GetData runs the base reading first and then overwrites the diameters,
 * lengths, tooth counts and keyword with values taken directly from the item.
 */
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{
    internal class pt305_8_9 : ptGenericDrill
    {
        public short Following { get; set; }

        public float DMMax { get; set; }

        public float DMMin { get; set; }

        public float CWidth { get; set; }

        public bool AdjDM { get; set; }

        public bool DMChange { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.MCType== "ROTATING_BORING_ROUGH_HEAD";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 5;
            this.MasksSubNr = 254;
            this.Cutter = false;
            this.NameGiving = true;
            this.WearPart = 0;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.DMC = item.GetPropertyAsFloat("DC");
            this.CLength = item.GetPropertyAsFloat("LU");
            this.CArc = item.GetPropertyAsFloat("KAPR");
            this.NeckDia = item.GetPropertyAsFloat("DN");
            this.UseLength = item.GetPropertyAsFloat("LN");
            // A positive BD is used as it stands. Only when BD is not positive does the MaxMulti
            // result over BDX, DCONMS and DF take its place.
            this.DMConflict = item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD") : new float[] { item.GetPropertyAsFloat("BDX"), item.GetPropertyAsFloat("DCONMS"), item.GetPropertyAsFloat("DF") }.MaxMulti();
            this.ZConflict = item.GetPropertyAsFloat("LBX");
            this.Length = item.GetPropertyAsFloat("OAL");
            this.ZInfluence = item.GetPropertyAsFloat("LPR");
            this.CWidth = item.GetPropertyAsFloat("DMIN");
            this.DMMin = item.GetPropertyAsFloat("DCN");
            this.DMMax = item.GetPropertyAsFloat("DCX");
            // AdjDM and DMChange are set to true on every call, whatever the item contains.
            this.AdjDM = true;
            this.DMChange = true;
            this.Teeth = item.GetPropertyAsShort("ZEFF");
            // Concatenates the unparsed DC and KAPR strings, so "32" and "45" become "32 / 45°".
            this.KeyWord = item.GetProperty("DC") + " / " + item.GetProperty("KAPR") + "°";
            this.Following = item.GetPropertyAsShort("ZEFF");
            this.CenterCut = item.GetProperty("IsCenterCutting") == "1";
            this.Sort = "";
        }
    }
}
