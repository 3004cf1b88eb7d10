/*
 * Decides whether a tool item belongs to this handler and, if it does, copies the item's named
 * properties into flat float, bool and string fields. IsMatchingType is the gate: it accepts ISO
 * type "401_5", or MC type "ADAPTER_CONVERTER_ROTATED" when the item's dataSource is "Tooltracer".
 * GetDefaults and GetData call the base class before doing anything else. GetData then reads the
 * mask sub-number and runs the one block written for that number, and each block has its own
 * mapping from property names to fields. Fields that the chosen block does not assign keep
 * whatever value they held before, because nothing in this class resets them.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /* 
     * Stub class to get information for an toolholder tool. 
     * 
     * To get access to the data, use the GetData() function. The full tool type dataset is avaialble as item.
     * Data related to the specific type can be accessed using item.GetProperty("NAME").
     */

    internal class ttAdapterRotated : ISOPartDataBase
    {
        /// <summary>
        /// Set to true at the start of every GetData call. It is cleared only by the blocks for
        /// sub-numbers 92, 93, 71, 75, 70, 241, 72 and 225, so every other sub-number, and any
        /// unknown one, leaves it true.
        /// </summary>
        public bool Adapter { get; set; }
        public float DMC { get; set; }
        public float CLength { get; set; }
        public float CRadius { get; set; }
        public float Length { get; set; }
        public float UseLength { get; set; }
        public float ZInfluence { get; set; }
        public float XInfluence { get; set; }
        public float CWidth { get; set; }
        public float NeckDia { get; set; }
        public float ZConflict { get; set; }
        public float DMConflict { get; set; }
        public bool AdjZ { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        public float CArc { get; set; }
        public float CFreeArc { get; set; }
        public float ZNose { get; set; }
        public float DMNose { get; set; }
        public float DMMin { get; set; }
        public float DMMax { get; set; }
        /// <summary>
        /// Most blocks copy the raw DCONWS text into this field. Blocks 72 and 225 build a
        /// composite of two properties instead, and blocks 75 and 241 never assign it, so after
        /// those two it keeps its earlier value, which is null on a fresh instance.
        /// </summary>
        public string KeyWord { get; set; }

        /// <summary>
        /// String == in C# is an ordinal, case-sensitive comparison. Because &amp;&amp;
        /// short-circuits, dataSource is read only when the ISO type is not "401_5" and the MC type
        /// matches exactly.
        /// </summary>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "401_5" || (item.ClassInfo.MCType == "ADAPTER_CONVERTER_ROTATED" && item.GetProperty("dataSource") == "Tooltracer");
        }

        /// <summary>
        /// Adds nothing beyond the base defaults. None of the fields declared here are set by this
        /// method.
        /// </summary>
        public override void GetDefaults()
        {
            // please call the base first
            base.GetDefaults();
        }

        /// <summary>
        /// Fills the fields from the item. The base call runs first, then the mask numbers are
        /// read, then one sub-number block is chosen.
        /// </summary>
        public override void GetData(IToolItem item)
        {
            // please call the base first
            base.GetData(item);

            // now the specific code.
            MaskNr = Convert.ToInt16(item.GetAttributeValue("MaskNr"));
            // Convert.ToInt16 returns 0 for a null value, and no block handles 0. Text that is not
            // a whole number throws FormatException, and a value outside the short range throws
            // OverflowException. Either exception aborts the call before any field is mapped.
            MasksSubNr = Convert.ToInt16(item.GetAttributeValue("MasksSubNr"));

            // This default lets the adapter blocks skip setting the flag. Only the holder-style
            // blocks further down override it with false.
            Adapter = true;

            // The blocks are separate ifs rather than else-ifs. All 22 sub-numbers they test are
            // different, so at most one block runs per call. In this block, ZMax comes from LB_1
            // while the conflict length comes from LB_2.
            if (MasksSubNr == 188)
            {
                DMC = item.GetPropertyAsFloat("BTED");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                NeckDia = item.GetPropertyAsFloat("BD");
                Length = item.GetPropertyAsFloat("OAL");
                UseLength = item.GetPropertyAsFloat("LB");              
                DMConflict = item.GetPropertyAsFloat("BD_2");
                ZConflict = item.GetPropertyAsFloat("LB_2");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                ZMax = item.GetPropertyAsFloat("LB_1");
                // DCONWS is read twice: once as a float into CLength and once as raw text here, so
                // the two fields can differ in formatting.
                KeyWord = item.GetProperty("DCONWS");

            }

            // This block follows the same layout as 188 but leaves UseLength and both conflict
            // fields untouched. ZMax here comes from plain LB.
            if (MasksSubNr == 77)
            {
                DMC = item.GetPropertyAsFloat("BTED");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                NeckDia = item.GetPropertyAsFloat("BD");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                ZMax = item.GetPropertyAsFloat("LB");
                KeyWord = item.GetProperty("DCONWS");
            }
            if (MasksSubNr == 207)
            {
                // Sub-number 207 takes DMC from BD rather than BTED, and it sets neither NeckDia
                // nor ZMax.
                DMC = item.GetPropertyAsFloat("BD");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");                
                KeyWord = item.GetProperty("DCONWS");
            }

            // Here ZConflict is read from plain LB, while ZMax comes from LB_1. This is the
            // reverse of the suffix pattern used in 188.
            if (MasksSubNr == 220)
            {
                DMC = item.GetPropertyAsFloat("BD");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                Length = item.GetPropertyAsFloat("OAL");
                DMConflict = item.GetPropertyAsFloat("BD_2");
                ZConflict = item.GetPropertyAsFloat("LB");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                ZMax = item.GetPropertyAsFloat("LB_1");
                KeyWord = item.GetProperty("DCONWS");
            }

            if (MasksSubNr == 208)
            {
                DMC = item.GetPropertyAsFloat("BD");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                // The arc value comes from BHTA_2, and the neck and use lengths come from the _2
                // properties. The conflict values use the _3 properties.
                CArc = item.GetPropertyAsFloat("BHTA_2");
                NeckDia = item.GetPropertyAsFloat("BD_2");
                UseLength = item.GetPropertyAsFloat("LB_2");
                DMConflict = item.GetPropertyAsFloat("BD_3");
                ZConflict = item.GetPropertyAsFloat("LB_3");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                KeyWord = item.GetProperty("DCONWS");
                ZMax = item.GetPropertyAsFloat("LB");
            }

            // This block matches 188 except that ZMax comes from LB and UseLength is not read.
            if (MasksSubNr == 78)
            {
                DMC = item.GetPropertyAsFloat("BTED");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                NeckDia = item.GetPropertyAsFloat("BD");
                DMConflict = item.GetPropertyAsFloat("BD_2");
                ZConflict = item.GetPropertyAsFloat("LB_2");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                ZMax = item.GetPropertyAsFloat("LB");
                KeyWord = item.GetProperty("DCONWS");
            }

            if (MasksSubNr == 79)
            {
                DMC = item.GetPropertyAsFloat("BD");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                DMConflict = item.GetPropertyAsFloat("BD_2");
                ZConflict = item.GetPropertyAsFloat("LB_2");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                ZNose = item.GetPropertyAsFloat("LSCWS");
                // In this block one property, DCONWS, feeds three fields: CLength, DMNose and
                // KeyWord.
                DMNose = item.GetPropertyAsFloat("DCONWS");
                ZMax = item.GetPropertyAsFloat("LB");
                KeyWord = item.GetProperty("DCONWS");
            }

            if (MasksSubNr == 80)
            {
                DMC = item.GetPropertyAsFloat("BD");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                // Sub-number 80 mixes suffixes: the conflict diameter comes from BD_3, but the
                // conflict length comes from LB_2.
                DMConflict = item.GetPropertyAsFloat("BD_3");
                ZConflict = item.GetPropertyAsFloat("LB_2");
                NeckDia = item.GetPropertyAsFloat("BD_2");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                ZNose = item.GetPropertyAsFloat("LSCWS");
                // HLN gives the lower Z bound, and LB gives the upper one.
                ZMin = item.GetPropertyAsFloat("HLN");
                DMNose = item.GetPropertyAsFloat("DCONWS");
                ZMax = item.GetPropertyAsFloat("LB");
                KeyWord = item.GetProperty("DCONWS");
            }

            if (MasksSubNr == 81)
            {
                DMC = item.GetPropertyAsFloat("BD");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                // The neck diameter comes from DN here, not from a BD variant.
                NeckDia = item.GetPropertyAsFloat("DN");
                DMConflict = item.GetPropertyAsFloat("BD_2");
                ZConflict = item.GetPropertyAsFloat("LB_2");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                ZMin = item.GetPropertyAsFloat("HLN");
                ZMax = item.GetPropertyAsFloat("LB");
                // Unlike blocks 92 and 93, these range values have no fallback to DCONWS. A
                // missing property is stored as whatever GetPropertyAsFloat returns for it.
                DMMin = item.GetPropertyAsFloat("DCONNWS");
                DMMax = item.GetPropertyAsFloat("DCONXWS");
                KeyWord = item.GetProperty("DCONWS");
            }

            if (MasksSubNr == 257)
            {
                DMC = item.GetPropertyAsFloat("BTED");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                NeckDia = item.GetPropertyAsFloat("BD");
                UseLength = item.GetPropertyAsFloat("LB_2");
                // Block 257 takes the conflict diameter from DN and the conflict length from LB_3.
                DMConflict = item.GetPropertyAsFloat("DN");
                ZConflict = item.GetPropertyAsFloat("LB_3");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                ZMax = item.GetPropertyAsFloat("LB");
                DMMin = item.GetPropertyAsFloat("DCONNWS");
                DMMax = item.GetPropertyAsFloat("DCONXWS");
                KeyWord = item.GetProperty("DCONWS");
            }

            if (MasksSubNr == 269)
            {
                DMC = item.GetPropertyAsFloat("BD");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                // ZConflict comes from LB, and ZMax is not set, so it keeps its previous value.
                ZConflict = item.GetPropertyAsFloat("LB");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                ZNose = item.GetPropertyAsFloat("LSCWS");
                DMNose = item.GetPropertyAsFloat("DCONWS");                
                KeyWord = item.GetProperty("DCONWS");
            }

            // Blocks 209 and 210 differ only in UseLength: 209 reads it from LB_2, and 210 leaves
            // it unchanged.
            if (MasksSubNr == 209)
            {
                DMC = item.GetPropertyAsFloat("BTED");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                CArc = item.GetPropertyAsFloat("BHTA_2");
                NeckDia = item.GetPropertyAsFloat("BD_2");
                UseLength = item.GetPropertyAsFloat("LB_2");
                DMConflict = item.GetPropertyAsFloat("BD_3");
                ZConflict = item.GetPropertyAsFloat("LB_3");                
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                // Two angles are read in this block: CArc from BHTA_2 and CFreeArc from plain
                // BHTA.
                CFreeArc = item.GetPropertyAsFloat("BHTA");
                ZMax = item.GetPropertyAsFloat("LB");
                KeyWord = item.GetProperty("DCONWS");
            }

            if (MasksSubNr == 210)
            {
                DMC = item.GetPropertyAsFloat("BTED");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                CArc = item.GetPropertyAsFloat("BHTA_2");
                NeckDia = item.GetPropertyAsFloat("BD_2");                
                DMConflict = item.GetPropertyAsFloat("BD_3");
                ZConflict = item.GetPropertyAsFloat("LB_3");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                CFreeArc = item.GetPropertyAsFloat("BHTA");
                ZMax = item.GetPropertyAsFloat("LB");
                KeyWord = item.GetProperty("DCONWS");
            }

            // Block 82 matches 81 except that it does not set DMMin or DMMax.
            if (MasksSubNr == 82)
            {
                DMC = item.GetPropertyAsFloat("BD");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                NeckDia = item.GetPropertyAsFloat("DN");
                DMConflict = item.GetPropertyAsFloat("BD_2");
                ZConflict = item.GetPropertyAsFloat("LB_2");                
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                ZMin = item.GetPropertyAsFloat("HLN");
                ZMax = item.GetPropertyAsFloat("LB");
                KeyWord = item.GetProperty("DCONWS");
            }

            if (MasksSubNr == 92)
            {
                // The diameters are crossed relative to most blocks: DMC comes from BD_2 and the
                // conflict diameter from plain BD.
                DMC = item.GetPropertyAsFloat("BD_2");
                CLength = item.GetPropertyAsFloat("DCONWS");
                DMConflict = item.GetPropertyAsFloat("BD");
                ZConflict = item.GetPropertyAsFloat("LBX");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                CWidth = item.GetPropertyAsFloat("DCONMS");
                // Only a value above zero counts as present, and anything else falls back to
                // DCONWS. For example, DCONNWS 0 with DCONWS 20 gives DMMin 20, while DCONNWS 16
                // gives 16. Each property is fetched twice, once for the test and once for the
                // value.
                DMMin = item.GetPropertyAsFloat("DCONNWS") > 0 ? item.GetPropertyAsFloat("DCONNWS") : item.GetPropertyAsFloat("DCONWS");
                DMMax = item.GetPropertyAsFloat("DCONXWS") > 0 ? item.GetPropertyAsFloat("DCONXWS") : item.GetPropertyAsFloat("DCONWS");
                KeyWord = item.GetProperty("DCONWS");
                Adapter = false;
            }

            if (MasksSubNr == 93)
            {
                DMC = item.GetPropertyAsFloat("BD");
                CLength = item.GetPropertyAsFloat("DCONWS");
                DMConflict = item.GetPropertyAsFloat("BD_2");
                ZConflict = item.GetPropertyAsFloat("LB");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                CWidth = item.GetPropertyAsFloat("DCONMS");
                DMMin = item.GetPropertyAsFloat("DCONNWS") > 0 ? item.GetPropertyAsFloat("DCONNWS") : item.GetPropertyAsFloat("DCONWS");
                DMMax = item.GetPropertyAsFloat("DCONXWS") > 0 ? item.GetPropertyAsFloat("DCONXWS") : item.GetPropertyAsFloat("DCONWS");
                KeyWord = item.GetProperty("DCONWS");
                Adapter = false;
            }

            // The holder-style blocks from here down clear Adapter. They also take ZMin and ZMax
            // from the ADJRG adjustment range instead of the length properties.
            if (MasksSubNr == 71)
            {
                DMC = item.GetPropertyAsFloat("BD");
                CLength = item.GetPropertyAsFloat("DCONWS");
                NeckDia = item.GetPropertyAsFloat("BD_1");
                UseLength = item.GetPropertyAsFloat("LB");
                // BD_2 is used only when it is positive. Otherwise the conflict diameter falls
                // back to DCONMS, so BD_2 = 0 with DCONMS 32 gives 32.
                DMConflict = item.GetPropertyAsFloat("BD_2") > 0 ? item.GetPropertyAsFloat("BD_2") : item.GetPropertyAsFloat("DCONMS");
                ZConflict = item.GetPropertyAsFloat("LBX");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                // Only the exact text "1" yields true. A null, "0", " 1" or "true" all give false.
                AdjZ = item.GetProperty("ADJBY") == "1" ? true : false;
                ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
                ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
                KeyWord = item.GetProperty("DCONWS");
                Adapter = false;
            }

            if (MasksSubNr == 75)
            {
                DMC = item.GetPropertyAsFloat("BD");
                // CLength and NeckDia are written as 0 explicitly, so values left over from an
                // earlier call do not survive. KeyWord is not written and does survive.
                CLength = 0.0f;
                NeckDia = 0.0f;
                UseLength = item.GetPropertyAsFloat("LB");
                DMConflict = item.GetPropertyAsFloat("BD_2") > 0 ? item.GetPropertyAsFloat("BD_2") : item.GetPropertyAsFloat("DCONMS");
                ZConflict = item.GetPropertyAsFloat("LBX");
                Length = item.GetPropertyAsFloat("OAL");
                // LPR wins when it is positive, and otherwise the value comes from LTA. For
                // example, LPR 0 with LTA 85 gives ZInfluence 85.
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
                AdjZ = item.GetProperty("ADJBY") == "1" ? true : false;
                ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
                ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
                Adapter = false;
            }

            // This block is the same as 75 except that CLength is read from DCONWS rather than
            // zeroed.
            if (MasksSubNr == 70)
            {
                DMC = item.GetPropertyAsFloat("BD");
                CLength = item.GetPropertyAsFloat("DCONWS");
                NeckDia = 0.0f;
                UseLength = item.GetPropertyAsFloat("LB");
                DMConflict = item.GetPropertyAsFloat("BD_2") > 0 ? item.GetPropertyAsFloat("BD_2") : item.GetPropertyAsFloat("DCONMS");
                ZConflict = item.GetPropertyAsFloat("LBX");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
                AdjZ = item.GetProperty("ADJBY") == "1" ? true : false;
                ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
                ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
                Adapter = false;
            }

            if (MasksSubNr == 241)
            {
                // DMC falls back from BD to DCONMS when BD is not positive. All four neck and
                // conflict fields are forced to 0.
                DMC = item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD") : item.GetPropertyAsFloat("DCONMS");
                CLength = item.GetPropertyAsFloat("DCONWS");
                NeckDia = 0.0f;
                UseLength = 0.0f;
                DMConflict = 0.0f;
                ZConflict = 0.0f;
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
                AdjZ = item.GetProperty("ADJBY") == "1" ? true : false;
                ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
                ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
                Adapter = false;
            }

            if (MasksSubNr == 72)
            {
                DMC = item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD") : item.GetPropertyAsFloat("DCONMS");
                CLength = item.GetPropertyAsFloat("DCONWS");
                NeckDia = 0.0f;
                UseLength = item.GetPropertyAsFloat("LB");
                // The conflict diameter is read from DCONMS directly, with no BD_2 check.
                DMConflict = item.GetPropertyAsFloat("DCONMS");
                ZConflict = item.GetPropertyAsFloat("LBX");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
                AdjZ = item.GetProperty("ADJBY") == "1" ? true : false;
                ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
                ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
                // KeyWord joins two raw property strings with "x". For example, DCONMS "40" and
                // DCONWS "25" give "40x25". C# concatenation treats a null part as empty, so a
                // missing DCONMS gives "x25".
                KeyWord = item.GetProperty("DCONMS") + "x" + item.GetProperty("DCONWS");
                Adapter = false;
            }

            if (MasksSubNr == 225)
            {
                DMC = item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD") : item.GetPropertyAsFloat("DCONMS");
                CLength = 0.0f;
                NeckDia = 0.0f;                
                UseLength = item.GetPropertyAsFloat("LB");
                DMConflict = item.GetPropertyAsFloat("DCONMS");                                
                // The conflict length falls back from LBX to LDRED when LBX is not positive.
                ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("LDRED");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
                AdjZ = item.GetProperty("ADJBY") == "1" ? true : false;
                ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
                ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
                // The LPR text is taken as stored, even when ZInfluence above fell back to LTA.
                // The keyword therefore reflects LPR and not the value actually used.
                KeyWord = item.GetProperty("DCONMS") + "x" + item.GetProperty("LPR");
                Adapter = false;
            }
        }
    }
}
