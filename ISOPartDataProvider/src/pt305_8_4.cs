/*
 * Maps a tool item whose MCType is ASSEMBLED_MULTI_POINT_BRIDGE_TOOL onto drill part data built on
 * ptGenericDrill. IsMatchingType selects the item, GetDefaults fixes the mask numbers and flags,
 * and GetData copies the item's properties into the inherited and local fields. Both overrides
 * call the base method first, so the values set here replace whatever the base assigned to the
 * same properties.
 */
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{
    internal class pt305_8_4 : ptGenericDrill
    {
        public short Following { get; set; }

        public float DMMax { get; set; }

        public float DMMin { get; set; }

        public float CWidth { get; set; }

        public bool AdjDM { get; set; }

        public bool DMChange { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.MCType == "ASSEMBLED_MULTI_POINT_BRIDGE_TOOL";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 5;
            this.MasksSubNr = 262;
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
            // BD wins whenever it is positive. Otherwise the value is the MaxMulti result over
            // BDX, DCONMS and DF, so with BD at 0 those three properties decide.
            this.DMConflict = item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD") : new float[] { item.GetPropertyAsFloat("BDX"), item.GetPropertyAsFloat("DCONMS"), item.GetPropertyAsFloat("DF") }.MaxMulti();
            this.ZConflict = item.GetPropertyAsFloat("LBX");
            this.Length = item.GetPropertyAsFloat("OAL");
            this.ZInfluence = item.GetPropertyAsFloat("LPR");
            this.CWidth = item.GetPropertyAsFloat("DMIN");
            this.DMMin = item.GetPropertyAsFloat("DCN");
            this.DMMax = item.GetPropertyAsFloat("DCX");
            this.AdjDM = true;
            this.DMChange = true;
            this.Teeth = item.GetPropertyAsShort("ZEFF");
            // Built from the raw property strings, not the parsed floats, so DC "25" and KAPR "90"
            // give "25 / 90°".
            this.KeyWord = item.GetProperty("DC") + " / " + item.GetProperty("KAPR") + "°";
            // Following and Teeth both read ZEFF, so the two fields end up holding the same count.
            this.Following = item.GetPropertyAsShort("ZEFF");
            this.CenterCut = item.GetProperty("IsCenterCutting") == "1";
            this.Sort = "";
        }
    }
}
