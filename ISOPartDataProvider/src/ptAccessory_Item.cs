/*
 * Reads accessory items into mask 8 in two layouts selected by BD_3. Sub-mask 240 is a threaded
 * part with diameter BD_3; sub-mask 242 applies when BD_3 is 0 and uses BD, DCONMS and LB. The 240
 * branch relies on GetDefaults having set 240 first; with neither number set, GetData fills only
 * the base adapter values.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    internal class ptAccessory_Item : ptGenericAdapter
    {
        public float UseLength { get; set; }

        public string KeyWord { get; set; }

        public bool Clutch { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.MCType == "ACCESSORY_ITEM";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 8;
            this.MasksSubNr = 240;
            this.Adapter = false;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            if (item.GetPropertyAsFloat("BD_3") == 0)
                this.MasksSubNr = 242;

            // The two branches are exclusive, because the second test sees the value after any
            // switch to 242.
            if (this.MasksSubNr == 240)
            {
                this.DMC = item.GetPropertyAsFloat("BD_3");

                // A CRKS of "M8" gives a neck diameter of 8. A thread text such as "M8x1" fails
                // float.TryParse and gives 0, as does a missing value.
                if (item.GetProperty("CRKS") != "" && item.GetProperty("CRKS") != null)
                    this.NeckDia = float.TryParse(item.GetProperty("CRKS").Replace("M", ""), out var result) ? result : 0;
                else
                    this.NeckDia = 0;


                this.UseLength = item.GetPropertyAsFloat("LB_2");
                this.DMConflict = item.GetPropertyAsFloat("BDX");
                this.ZInfluence = 0;
                this.Clutch = true;
                this.KeyWord = item.GetProperty("CRKS");
            }

            if (this.MasksSubNr == 242)
            {
                this.DMC = item.GetPropertyAsFloat("BD");
                this.CLength = item.GetPropertyAsFloat("DCONMS");
                this.DMConflict = item.GetPropertyAsFloat("BD");
                // LB when positive, otherwise LPR.
                this.ZInfluence = item.GetPropertyAsFloat("LB") > 0
                    ? item.GetPropertyAsFloat("LB")
                    : item.GetPropertyAsFloat("LPR");
                // DCONMS "20" and LB "50" give "20x50"; an empty LB leaves "20x".
                this.KeyWord = item.GetProperty("DCONMS") + "x" + item.GetProperty("LB");
            }
        }
    }
}
