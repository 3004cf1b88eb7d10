/*
 * Maps tool items of ISO type 307_15, or of MC type MILL_INDEX_STRAIGHT_BALL_NOSE, onto the
 * generic insert-mill fields. GetDefaults sets the mask numbers. GetData runs the base fill first
 * and then replaces most of those fields through fallback chains of item properties, so every
 * value set here takes precedence over the base result.
 */
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    class pt307_15 : ptGenericInsertMill
    {
        public float CRadius { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "307_15" ||
                   item.ClassInfo.MCType == "MILL_INDEX_STRAIGHT_BALL_NOSE";
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 1;
            MasksSubNr = 7;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // The base fill's width derived from DC is dropped for this type.
            CWidth = 0;
            CRadius = item.GetPropertyAsFloat("RE");
            DMConflict = item.GetPropertyAsFloat("DF");
            // DMConflict falls back from DF to the larger of DCON and DCONMS, and then to DMM;
            // each step runs only while the one before it gave 0.
            if (DMConflict == 0)
            {
                DMConflict = System.Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            }
            if (DMConflict == 0)
            {
                DMConflict = item.GetPropertyAsFloat("DMM");
            }
            UseLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("LH");
            if(item.GetPropertyAsFloat("DN") > 0)
            {
                NeckDia = item.GetPropertyAsFloat("DN");
            }
            else
            {
                // When neither DN nor BD is positive, NeckDia is 90% of DC; for example, DC 10
                // gives 9.
                NeckDia = item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD") : System.Convert.ToSingle(.9 * item.GetPropertyAsFloat("DC"));
            }
            // When OAL is nonzero and equals LPR, ZInfluence is OAL minus LS: OAL 100, LPR 100 and
            // LS 40 give 60. Otherwise LPR is used as it is.
            ZInfluence = item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR") ? 
                item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS") : item.GetPropertyAsFloat("LPR");
            ZConflict = item.GetPropertyAsFloat("LBX");
            if(ZConflict == 0)
            {
                ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
            }
            // NOF is tested as text, so a NOF that is present but 0 still wins over ZEFP.
            // Following prefers a positive CICT before it uses the same NOF or ZEFP choice.
            Teeth = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            if(item.GetPropertyAsShort("CICT") > 0)
            {
                Following = item.GetPropertyAsShort("CICT");
            }
            else
            {
                Following = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
            }
            CenterCut = item.GetProperty("IsCenterCutting") == "1";
            // Built from the raw property strings, so DC "10" and RE "5" give "10 R5".
            KeyWord = item.GetProperty("DC") + " R" + item.GetProperty("RE");
        }
    }
}
