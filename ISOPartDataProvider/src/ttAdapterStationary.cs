/*
 * Fills an adapter record for stationary converters whose data comes from Tooltracer, the
 * counterpart to the 401_6 class that rejects such items. GetData reads both mask numbers from
 * item attributes and marks the record as an adapter. It then runs a chain of separate checks on
 * MasksSubNr, each against a different number, so at most one block assigns fields. Several blocks
 * form pairs that differ mainly in the sign of XInfluence or ArcInfluence.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider {
    internal class ttAdapterStationary : ISOPartDataBase {
        public bool Adapter { get; set; }
        public float DMC { get; set; }
        public float CLength { get; set; }
        public float CRadius { get; set; }
        public float Length { get; set; }
        public float UseLength { get; set; }
        public float ZInfluence { get; set; }
        public float XInfluence { get; set; }
        public short ArcInfluence { get; set; }
        public float NeckDia { get; set; }
        public float ZConflict { get; set; }
        public float DMConflict { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        public float CArc { get; set; }
        public float CFreeArc { get; set; }
        public float ZNose { get; set; }
        public float DMNose { get; set; }
        public float DMMin { get; set; }
        public float DMMax { get; set; }
        public string KeyWord { get; set; }
        public override bool IsMatchingType(IToolItem item) {
            // Matches exactly the 401_6 items whose dataSource is Tooltracer, the complement of
            // ptAdapter_Converter_Stationary_401_6.
            return (item.ClassInfo.ISOType == "401_6" || item.ClassInfo.MCType == "ADAPTER_CONVERTER_STATIONARY") && item.GetProperty("dataSource") == "Tooltracer";
        }

        public override void GetDefaults() {
            base.GetDefaults();
        }

        public override void GetData(IToolItem item) {
            base.GetData(item);
            // Mask numbers come only from attributes; a null converts to 0, which matches no
            // block, and a value beyond the short range makes Convert.ToInt16 throw.
            MaskNr = Convert.ToInt16(item.GetAttributeValue("MaskNr"));
            MasksSubNr = Convert.ToInt16(item.GetAttributeValue("MasksSubNr"));
            // Adapter is set here rather than in GetDefaults, so every call starts it as true and
            // only sub-mask 73 clears it.
            Adapter = true;
            // A sub-mask outside the listed numbers leaves every other field at the value it had
            // before this call.
            if (MasksSubNr == 83) {
                DMC = item.GetPropertyAsFloat("BD");
                CLength = item.GetPropertyAsFloat("DCONWS");
                CRadius = item.GetPropertyAsFloat("RE");
                DMConflict = item.GetPropertyAsFloat("DF");
                ZConflict = item.GetPropertyAsFloat("LB");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LPR");
                KeyWord = item.GetProperty("DCONWS");
            }
            // Unlike 83, the conflict values come from BD_2 and LB_2, and NeckDia, ZMin and ZMax
            // are filled too.
            if (MasksSubNr == 84) {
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
            if (MasksSubNr == 85) {
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LTA");
                XInfluence = -item.GetPropertyAsFloat("RADW");
                // A positive BAWS is negated; zero or negative falls back to -90. For example,
                // BAWS 30 gives -30, and BAWS 0 gives -90.
                ArcInfluence = item.GetPropertyAsShort("BAWS") > 0 ? (short)(-item.GetPropertyAsShort("BAWS")) : (short)-90;
                KeyWord = item.GetProperty("HF");
            }
            if (MasksSubNr == 86) {
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LTA");
                XInfluence = item.GetPropertyAsFloat("RADW");
                // The mirror of 85: RADW and BAWS stay positive, and the fallback angle is 90.
                ArcInfluence = item.GetPropertyAsShort("BAWS") > 0 ? item.GetPropertyAsShort("BAWS") : (short)90;
                KeyWord = item.GetProperty("HF");
            }
            if (MasksSubNr == 189) {
                Length = item.GetPropertyAsFloat("OAL");
                // LTA is used when positive, otherwise LPR minus RADWOF; LTA 0, LPR 50 and RADWOF
                // 10 give 40.
                ZInfluence = item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR") - item.GetPropertyAsFloat("RADWOF");
                // Falls back from EFFECTIVE_WIDTH to LF plus half of B, then to LF plus half of
                // HF, and negates the result. For example, LF 30, B 0 and HF 20 give -40.
                XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0 ? -item.GetPropertyAsFloat("EFFECTIVE_WIDTH") : item.GetPropertyAsFloat("B") > 0 ? -item.GetPropertyAsFloat("LF") - item.GetPropertyAsFloat("B")/2 : -item.GetPropertyAsFloat("LF") - item.GetPropertyAsFloat("HF") / 2;
                KeyWord = item.GetProperty("HF");
            }
            if (MasksSubNr == 190) {
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR") - item.GetPropertyAsFloat("RADWOF");
                // Same fallback chain as 189, but the result stays positive.
                XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0 ? item.GetPropertyAsFloat("EFFECTIVE_WIDTH") : item.GetPropertyAsFloat("B") > 0 ? item.GetPropertyAsFloat("LF") + item.GetPropertyAsFloat("B")/2 : item.GetPropertyAsFloat("LF") + item.GetPropertyAsFloat("HF") / 2;
                KeyWord = item.GetProperty("HF");
            }
            if (MasksSubNr == 191) {
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR") - item.GetPropertyAsFloat("RADWOF");
                // Uses WF in place of LF and is positive by default.
                XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0 ? item.GetPropertyAsFloat("EFFECTIVE_WIDTH") : item.GetPropertyAsFloat("B") > 0 ? item.GetPropertyAsFloat("WF") + item.GetPropertyAsFloat("B")/2 : item.GetPropertyAsFloat("WF") + item.GetPropertyAsFloat("HF") / 2;
                KeyWord = item.GetProperty("HF");
                if (item.GetProperty("HAND") == "R") {
                    // HAND R recomputes the same chain negated, so EFFECTIVE_WIDTH 25 gives -25;
                    // any other HAND keeps the positive value.
                    XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0 ? -item.GetPropertyAsFloat("EFFECTIVE_WIDTH") : item.GetPropertyAsFloat("B") > 0 ? -item.GetPropertyAsFloat("WF") - item.GetPropertyAsFloat("B")/2 : -item.GetPropertyAsFloat("WF") - item.GetPropertyAsFloat("HF") / 2;
                }
            }
            if (MasksSubNr == 249) {
                DMConflict = item.GetPropertyAsFloat("BD");
                CRadius = item.GetPropertyAsFloat("RE");
                ZConflict = item.GetPropertyAsFloat("LB");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LTA");
                XInfluence = item.GetPropertyAsFloat("WTA");
                // BAWS is used when positive, otherwise KAP, with no sign change.
                ArcInfluence = item.GetPropertyAsShort("BAWS") > 0 ? item.GetPropertyAsShort("BAWS") : item.GetPropertyAsShort("KAP");
                KeyWord = item.GetProperty("H");
            }
            if (MasksSubNr == 296) {
                DMConflict = item.GetPropertyAsFloat("BD");
                CRadius = item.GetPropertyAsFloat("RE");
                ZConflict = item.GetPropertyAsFloat("LB");
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LTA");
                XInfluence = item.GetPropertyAsFloat("WTA");
                // Negates whichever angle is chosen, so BAWS 0 with KAP 45 gives -45; XInfluence
                // keeps WTA's sign, as in 249.
                ArcInfluence = item.GetPropertyAsShort("BAWS") > 0 ? (short)(-item.GetPropertyAsShort("BAWS")) : (short)(-item.GetPropertyAsShort("KAP"));
                KeyWord = item.GetProperty("H");
            }
            if (MasksSubNr == 243) {
                Length = item.GetPropertyAsFloat("OAL");
                ZInfluence = item.GetPropertyAsFloat("LTA");
                // Width and angle are taken as stored, with none of the HAND-based negation the
                // non-Tooltracer 401_6 class applies.
                XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH");
                ArcInfluence = item.GetPropertyAsShort("EFFECTIVE_ANGLE");
                KeyWord = item.GetProperty("HF");
            }
            if (MasksSubNr == 226) {
                // Length comes from OAW here, not OAL as in the other blocks.
                Length = item.GetPropertyAsFloat("OAW");
                ZInfluence = item.GetPropertyAsFloat("WTA") > 0 ? item.GetPropertyAsFloat("WTA") : item.GetPropertyAsFloat("LTA");
                // Only an exact zero falls back to LPR, so a negative LTA is kept.
                if (ZInfluence == 0) {
                    ZInfluence = item.GetPropertyAsFloat("LPR");
                }
                // WF is used when positive, otherwise OAW minus half of H minus WTHPRM; OAW 60, H
                // 20 and WTHPRM 5 give 45.
                XInfluence = item.GetPropertyAsFloat("WF") > 0 ? item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("OAW") - item.GetPropertyAsFloat("H") / 2 - item.GetPropertyAsFloat("WTHPRM");
                KeyWord = item.GetProperty("H");
            }
            if (MasksSubNr == 73) {
                Length = item.GetPropertyAsFloat("OAL");
                // LPR is preferred over LTA, the reverse of 189 to 191. XInfluence falls back to
                // WF minus half of H, so WF 30 and H 20 give 20.
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
                XInfluence = item.GetPropertyAsFloat("WTA") > 0 ? item.GetPropertyAsFloat("WTA") : item.GetPropertyAsFloat("WF") - item.GetPropertyAsFloat("H") / 2;
                KeyWord = item.GetProperty("H");
                // The only sub-mask here that marks the record as not an adapter.
                Adapter = false;
            }
        }
    }
}
