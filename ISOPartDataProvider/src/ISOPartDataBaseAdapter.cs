/*
 * Maps tool items onto adapter part-data records. In each class, IsMatchingType tests the item's
 * ISO type or MC type together with connection codes and the data source. GetDefaults sets mask
 * numbers, and GetData copies values from named item properties. Every subclass calls the
 * ptGenericAdapter GetData first, so ZInfluence and Length come from the generic step and change
 * only where a subclass assigns them again. The five rotated-converter classes split one group of
 * types by the CCTWS and CCTMS codes. Among the matching classes here, only the 403 and 405_5 ones
 * accept items whose dataSource is Tooltracer.
 */
using System;
using ISOPartDataProvider.Extensions;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider {
    /// <summary>
    /// Shared base for the adapter classes below; its GetData runs before each subclass's own
    /// reads.
    /// </summary>
    internal class ptGenericAdapter : ISOPartDataBase {
        public bool Adapter { get; set; }
        public float DMC { get; set; }
        public float CLength { get; set; }
        public float Length { get; set; }
        public float ZInfluence { get; set; }
        public float XInfluence { get; set; }
        public float NeckDia { get; set; }
        public float ZConflict { get; set; }
        public float DMConflict { get; set; }

        /// <summary>
        /// Each subclass here calls this and then replaces MaskNr, and the 405_5 collet class also
        /// sets Adapter back to false.
        /// </summary>
        public override void GetDefaults() {
            base.GetDefaults();
            MaskNr = 8;
            Adapter = true;
        }

        public override void GetData(IToolItem item) {
            base.GetData(item);
            // FirstNonZero receives the candidates in this order: LB_5 down to LB_1, then LF, LPR,
            // LBX, LB and LTA, followed by a literal 0.
            ZInfluence = new[] {
                item.GetPropertyAsFloat("LB_5"), item.GetPropertyAsFloat("LB_4"), item.GetPropertyAsFloat("LB_3"),
                item.GetPropertyAsFloat("LB_2"), item.GetPropertyAsFloat("LB_1"), item.GetPropertyAsFloat("LF"),
                item.GetPropertyAsFloat("LPR"), item.GetPropertyAsFloat("LBX"), item.GetPropertyAsFloat("LB"),
                item.GetPropertyAsFloat("LTA"), 0
            }.FirstNonZero();
            Length = item.GetPropertyAsFloat("OAL");
        }
    }

    internal class ptAdapter_Converter_Rotated_401_5 : ptGenericAdapter {
        public float CRadius { get; set; }
        public float UseLength { get; set; }
        public float ZMax { get; set; }
        public string KeyWord { get; set; }

        /// <summary>
        /// The fourth clause is an OR of negations, so it fails only when CCTMS is SWB, CCTWS is
        /// ZYL, CCFWS is 21 and the type is 401_5 or ADAPTER_CONVERTER_ROTATED, all at once. A
        /// 401_7 extender with those same three codes still matches here.
        /// </summary>
        public override bool IsMatchingType(IToolItem item) {
            // Catch-all for rotated converters, extenders and reducers. It excludes the SWB, FDA
            // and SZ work-side types, which have their own classes, and the SWB-to-ZYL form 21
            // converter handled by ptAdapter_Converter_Rotated_401_5_SWB_ZYL.
            if ((item.ClassInfo.ISOType == "401_5" || item.ClassInfo.MCType == "ADAPTER_CONVERTER_ROTATED" ||
                 item.ClassInfo.ISOType == "401_7" || item.ClassInfo.MCType == "ADAPTER_EXTENDER" ||
                 item.ClassInfo.ISOType == "401_8" || item.ClassInfo.MCType == "ADAPTER_REDUCER_PRIMARY" ||
                 item.ClassInfo.ISOType == "401_9" || item.ClassInfo.MCType == "ADAPTER_REDUCER_REVERSE") &&
                item.GetProperty("CCTWS") != "SWB" && item.GetProperty("CCTWS") != "FDA" &&
                !item.GetProperty("CCTWS").StringStartsWith("SZ") &&
                (item.GetProperty("CCTMS") != "SWB" || item.GetProperty("CCTWS") != "ZYL" ||
                 item.GetProperty("CCFWS") != "21" ||
                 !(item.ClassInfo.ISOType == "401_5" || item.ClassInfo.MCType == "ADAPTER_CONVERTER_ROTATED")) &&
                item.GetProperty("dataSource") != "Tooltracer") {
                return true;
            }

            return false;
        }

        public override void GetDefaults() {
            base.GetDefaults();
            // MaskNr 9 is shared with the SWB, FDA and SZ classes, which differ by MasksSubNr; FDA
            // picks its sub-mask only in GetData.
            MaskNr = 9;
            MasksSubNr = 77;
        }

        public override void GetData(IToolItem item) {
            base.GetData(item);
            // CLength and KeyWord both come from DCONWS, once parsed as a float and once as the
            // raw string, a pairing the SWB, FDA and SZ classes repeat.
            DMC = item.GetPropertyAsFloat("BTED");
            CLength = item.GetPropertyAsFloat("DCONWS");
            CRadius = item.GetPropertyAsFloat("RE");
            NeckDia = item.GetPropertyAsFloat("BD");
            Length = item.GetPropertyAsFloat("OAL");
            ZMax = item.GetPropertyAsFloat("LB");
            KeyWord = item.GetProperty("DCONWS");
        }
    }

    internal class ptAdapter_Converter_Rotated_401_5_SWB : ptGenericAdapter {
        public float CRadius { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        public string KeyWord { get; set; }

        public override bool IsMatchingType(IToolItem item) {
            // Accepts the same four type pairs as the catch-all, but only when CCTWS is exactly
            // SWB, which the catch-all refuses, so no item satisfies both tests.
            if ((item.ClassInfo.ISOType == "401_5" || item.ClassInfo.MCType == "ADAPTER_CONVERTER_ROTATED" ||
                 item.ClassInfo.ISOType == "401_7" || item.ClassInfo.MCType == "ADAPTER_EXTENDER" ||
                 item.ClassInfo.ISOType == "401_8" || item.ClassInfo.MCType == "ADAPTER_REDUCER_PRIMARY" ||
                 item.ClassInfo.ISOType == "401_9" || item.ClassInfo.MCType == "ADAPTER_REDUCER_REVERSE") &&
                item.GetProperty("CCTWS") == "SWB" && item.GetProperty("dataSource") != "Tooltracer") {
                return true;
            }

            return false;
        }

        public override void GetDefaults() {
            base.GetDefaults();
            MaskNr = 9;
            MasksSubNr = 82;
        }

        public override void GetData(IToolItem item) {
            base.GetData(item);
            DMC = item.GetFirstNonEmptyPropertyWithIndex<float>("BD", 1);
            CLength = item.GetPropertyAsFloat("DCONWS");
            CRadius = item.GetPropertyAsFloat("RE");
            NeckDia = item.GetPropertyAsFloat("DN");
            // The conflict diameter and Z come from the indexed BD_2 and LB_2, and ZMin from HLN;
            // the catch-all class leaves DMConflict and ZConflict unassigned.
            DMConflict = item.GetPropertyAsFloat("BD_2");
            ZConflict = item.GetPropertyAsFloat("LB_2");
            ZMin = item.GetPropertyAsFloat("HLN");
            ZMax = item.GetPropertyAsFloat("LB");
            KeyWord = item.GetProperty("DCONWS");
        }
    }

    internal class ptAdapter_Converter_Rotated_401_5_FDA : ptGenericAdapter {
        public float CRadius { get; set; }
        public float ZNose { get; set; }
        public float DMNose { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        public string KeyWord { get; set; }

        public override bool IsMatchingType(IToolItem item) {
            // The mirror of the catch-all's FDA exclusion: only items whose CCTWS equals FDA
            // match.
            if ((item.ClassInfo.ISOType == "401_5" || item.ClassInfo.MCType == "ADAPTER_CONVERTER_ROTATED" ||
                 item.ClassInfo.ISOType == "401_7" || item.ClassInfo.MCType == "ADAPTER_EXTENDER" ||
                 item.ClassInfo.ISOType == "401_8" || item.ClassInfo.MCType == "ADAPTER_REDUCER_PRIMARY" ||
                 item.ClassInfo.ISOType == "401_9" || item.ClassInfo.MCType == "ADAPTER_REDUCER_REVERSE") &&
                item.GetProperty("CCTWS") == "FDA" && item.GetProperty("dataSource") != "Tooltracer") {
                return true;
            }

            return false;
        }

        /// <summary>
        /// No MasksSubNr is set here because GetData chooses it from CCFWS.
        /// </summary>
        public override void GetDefaults() {
            base.GetDefaults();
            MaskNr = 9;
        }

        public override void GetData(IToolItem item) {
            base.GetData(item);
            // CCFWS 01, 11 or 21 selects sub-mask 79, and any other value selects 80. This must
            // come before the reads below, because DMConflict, NeckDia and ZMin depend on it.
            if (item.GetProperty("CCFWS") == "01" || item.GetProperty("CCFWS") == "11" ||
                item.GetProperty("CCFWS") == "21") {
                MasksSubNr = 79;
            }
            else {
                MasksSubNr = 80;
            }

            DMC = item.GetFirstNonEmptyPropertyWithIndex<float>("BD", 1);
            CLength = item.GetPropertyAsFloat("DCONWS");
            CRadius = item.GetPropertyAsFloat("RE");
            // For example, CCFWS 11 gives sub-mask 79 and reads BD_2, while CCFWS 02 gives 80 and
            // reads BD_3.
            DMConflict = MasksSubNr == 79 ? item.GetPropertyAsFloat("BD_2") : item.GetPropertyAsFloat("BD_3");
            ZConflict = item.GetPropertyAsFloat("LB_2");
            ZNose = item.GetPropertyAsFloat("LSCWS");
            DMNose = item.GetPropertyAsFloat("DCONWS");
            ZMax = item.GetPropertyAsFloat("LB");
            KeyWord = item.GetProperty("DCONWS");
            // Only sub-mask 80 assigns NeckDia and ZMin; under 79 they keep the values they held
            // before GetData.
            if (MasksSubNr == 80) {
                NeckDia = item.GetPropertyAsFloat("BD_2");
                ZMin = item.GetPropertyAsFloat("HLN");
            }
        }
    }

    internal class ptAdapter_Converter_Rotated_401_5_SZ : ptGenericAdapter {
        public float CRadius { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        public float DMMin { get; set; }
        public float DMMax { get; set; }
        public string KeyWord { get; set; }

        public override bool IsMatchingType(IToolItem item) {
            // StringStartsWith sends any SZ-prefixed work-side code here, matching the prefix the
            // catch-all excludes.
            if ((item.ClassInfo.ISOType == "401_5" || item.ClassInfo.MCType == "ADAPTER_CONVERTER_ROTATED" ||
                 item.ClassInfo.ISOType == "401_7" || item.ClassInfo.MCType == "ADAPTER_EXTENDER" ||
                 item.ClassInfo.ISOType == "401_8" || item.ClassInfo.MCType == "ADAPTER_REDUCER_PRIMARY" ||
                 item.ClassInfo.ISOType == "401_9" || item.ClassInfo.MCType == "ADAPTER_REDUCER_REVERSE") &&
                item.GetProperty("CCTWS").StringStartsWith("SZ") && item.GetProperty("dataSource") != "Tooltracer") {
                return true;
            }

            return false;
        }

        public override void GetDefaults() {
            base.GetDefaults();
            MaskNr = 9;
            MasksSubNr = 81;
        }

        public override void GetData(IToolItem item) {
            base.GetData(item);
            // The DMC candidates go to FirstNonZero in the order DLN, BD_1, BD, then a literal 0.
            DMC = new[] {
                item.GetPropertyAsFloat("DLN"), item.GetPropertyAsFloat("BD_1"), item.GetPropertyAsFloat("BD"), 0
            }.FirstNonZero();
            CLength = item.GetPropertyAsFloat("DCONWS");
            CRadius = item.GetPropertyAsFloat("RE");
            NeckDia = item.GetPropertyAsFloat("DN");
            DMConflict = item.GetPropertyAsFloat("BD_2");
            ZConflict = item.GetPropertyAsFloat("LB_2");
            ZMin = item.GetPropertyAsFloat("HLN");
            ZMax = item.GetPropertyAsFloat("LB");
            // This is the only class here that fills a minimum and maximum connection diameter,
            // from DCONNWS and DCONXWS.
            DMMin = item.GetPropertyAsFloat("DCONNWS");
            DMMax = item.GetPropertyAsFloat("DCONXWS");
            KeyWord = item.GetProperty("DCONWS");
        }
    }

    internal class ptAdapter_Converter_Rotated_401_5_SWB_ZYL : ptGenericAdapter {
        public override bool IsMatchingType(IToolItem item) {
            // Matches exactly the code combination the catch-all's last clause excludes, for 401_5
            // or ADAPTER_CONVERTER_ROTATED only. GetData then adds just DMC and CLength to the
            // generic fields.
            if ((item.ClassInfo.ISOType == "401_5" || item.ClassInfo.MCType == "ADAPTER_CONVERTER_ROTATED") &&
                item.GetProperty("CCTMS") == "SWB" && item.GetProperty("CCTWS") == "ZYL" &&
                item.GetProperty("CCFWS") == "21" && item.GetProperty("dataSource") != "Tooltracer") {
                return true;
            }

            return false;
        }

        public override void GetDefaults() {
            base.GetDefaults();
            MaskNr = 12;
            MasksSubNr = 92;
        }

        public override void GetData(IToolItem item) {
            base.GetData(item);
            DMC = item.GetFirstNonEmptyPropertyWithIndex<float>("BD", 1);
            CLength = item.GetPropertyAsFloat("DCONWS");
        }
    }

    internal class ptAdapter_Converter_Stationary_401_6 : ptGenericAdapter {
        public short ArcInfluence { get; set; }

        public override bool IsMatchingType(IToolItem item) {
            // Tooltracer 401_6 items fail here and are matched by ttAdapterStationary, which
            // requires the opposite dataSource.
            return (item.ClassInfo.ISOType == "401_6" || item.ClassInfo.MCType == "ADAPTER_CONVERTER_STATIONARY") &&
                   item.GetProperty("dataSource") != "Tooltracer";
        }

        public override void GetDefaults() {
            base.GetDefaults();
            MaskNr = 10;
            MasksSubNr = 243;
        }

        public override void GetData(IToolItem item) {
            base.GetData(item);
            // XInfluence is WF plus half of WTHPRM, negated for L. For example, WF 20 and WTHPRM
            // 10 give 25 for R and -25 for L. Any other HAND value leaves XInfluence and
            // ArcInfluence unchanged.
            if (item.GetProperty("HAND") == "R") {
                XInfluence = item.GetPropertyAsFloat("WF") + item.GetPropertyAsFloat("WTHPRM") / 2;
                // Convert.ToInt16 on a float rounds to the nearest whole number with ties to even,
                // so KAP 44.5 becomes 44. It throws OverflowException outside the short range.
                ArcInfluence = Convert.ToInt16(item.GetPropertyAsFloat("KAP"));
            }
            else if (item.GetProperty("HAND") == "L") {
                XInfluence = (item.GetPropertyAsFloat("WF") + item.GetPropertyAsFloat("WTHPRM") / 2) * -1;
                ArcInfluence = Convert.ToInt16(item.GetPropertyAsFloat("KAP") * -1);
            }
        }
    }

    internal class ptDriven_tool_units_403 : ptGenericAdapter {
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        public short ArcInfluence { get; set; }

        public override bool IsMatchingType(IToolItem item) {
            // There is no dataSource test, so Tooltracer items of this type match as well.
            return item.ClassInfo.ISOType == "403" || item.ClassInfo.MCType == "DRIVEN_TOOL_UNITS";
        }

        public override void GetDefaults() {
            base.GetDefaults();
            MaskNr = 10;
            Adapter = true;
        }

        public override void GetData(IToolItem item) {
            base.GetData(item);
            // A positive MasksSubNr attribute replaces both mask numbers with attribute values.
            // Zero, a negative value, or a null that Convert.ToInt16 turns into 0 keeps the
            // defaults from GetDefaults.
            var msn = Convert.ToInt16(item.GetAttributeValue("MasksSubNr"));
            if (msn > 0) {
                MaskNr = Convert.ToInt16(item.GetAttributeValue("MaskNr"));
                MasksSubNr = msn;
            }

            // Only sub-masks 266 and 255 assign fields; any other sub-mask leaves them at their
            // earlier values.
            if (MasksSubNr == 266) {
                DMC = item.GetPropertyAsFloat("BD");
                ZMin = item.GetPropertyAsFloat("HLN");
            }

            if (MasksSubNr == 255) {
                DMC = item.GetPropertyAsFloat("BD");
                ZMin = item.GetPropertyAsFloat("HLN");
                ZMax = item.GetPropertyAsFloat("LB");
                // Only HAND L negates; R, empty or any other value keeps width and angle positive.
                // For example, L with EFFECTIVE_WIDTH 12 and EFFECTIVE_ANGLE 30 gives -12 and -30.
                // The short cast is needed because unary minus on a short yields an int.
                XInfluence = item.GetProperty("HAND") == "L"
                    ? -item.GetPropertyAsFloat("EFFECTIVE_WIDTH")
                    : item.GetPropertyAsFloat("EFFECTIVE_WIDTH");
                ArcInfluence = item.GetProperty("HAND") == "L"
                    ? (short)-item.GetPropertyAsShort("EFFECTIVE_ANGLE")
                    : item.GetPropertyAsShort("EFFECTIVE_ANGLE");
            }
        }
    }

    internal class ptCollet_Double_Angle_405_5 : ptGenericAdapter {
        public float DMNose { get; set; }
        public string KeyWord { get; set; }

        public override bool IsMatchingType(IToolItem item) {
            // Matches regardless of dataSource; GetData handles Tooltracer items differently.
            return item.ClassInfo.ISOType == "405_5" || item.ClassInfo.MCType == "COLLET_DOUBLE_ANGLE";
        }

        public override void GetDefaults() {
            base.GetDefaults();
            MaskNr = 11;
            MasksSubNr = 87;
            // This is the only class in this file that sets Adapter to false.
            Adapter = false;
        }

        public override void GetData(IToolItem item) {
            base.GetData(item);
            // Tooltracer items take both mask numbers from attributes in place of 11 and 87, with
            // no positive check, so a null attribute yields 0.
            if (item.GetProperty("dataSource") == "Tooltracer") {
                MaskNr = Convert.ToInt16(item.GetAttributeValue("MaskNr"));
                MasksSubNr = Convert.ToInt16(item.GetAttributeValue("MasksSubNr"));
            }

            // DMC tries DCBN, DCONNWS, DCONWS and CLength tries DCBX, DCONXWS, DCONWS; unlike the
            // other candidate lists, these end without a literal 0.
            DMC = new[] {
                item.GetPropertyAsFloat("DCBN"), item.GetPropertyAsFloat("DCONNWS"), item.GetPropertyAsFloat("DCONWS")
            }.FirstNonZero();

            CLength = new[] {
                item.GetPropertyAsFloat("DCBX"), item.GetPropertyAsFloat("DCONXWS"), item.GetPropertyAsFloat("DCONWS")
            }.FirstNonZero();
            DMNose = item.GetPropertyAsFloat("BD");
            // Overrides the value the generic GetData chose, so this record always carries a
            // ZInfluence of 0.
            ZInfluence = 0;
            // Joins the raw DCONNWS text, a hyphen, and the float chosen from the CLength
            // candidates. The float is formatted with the current culture: DCONNWS "3" with 6.5
            // gives "3-6.5", or "3-6,5" under a comma-decimal culture.
            KeyWord = item.GetProperty("DCONNWS") + "-" +
                      new[] {
                          item.GetPropertyAsFloat("DCBX"), item.GetPropertyAsFloat("DCONXWS"),
                          item.GetPropertyAsFloat("DCONWS")
                      }.FirstNonZero();
        }
    }
}
