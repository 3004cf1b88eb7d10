/*
 * Maps catalogue tool items onto groove and thread insert shapes. Each class's IsMatchingType
 * tests an item's ISO type or MC type string, and for some classes also its numeric PFS value, to
 * decide whether the class handles that item. GetDefaults runs the base defaults, and some classes
 * also set a fixed MasksSubNr there. GetData always calls base.GetData first and then overwrites
 * MasksSubNr, CRadius, KeyWord or the class's own fields from item properties. Most values come
 * from fallback chains: one property is preferred when it is positive or present, otherwise
 * another is used, and some chains leave the field untouched when no property matches.
 */
using System;
using System.Linq.Expressions;
using GalviDex.ISOPartDataProxy;
namespace ISOPartDataProvider
{
    class pt310_13_ith : ptGenericGrooveInsert
    {
        public float UseLength { get; set; }
        public float CArc { get; set; }
        public float ZNose { get; set; }
        public float DMNose { get; set; }
        public float XInfluence { get; set; }
        public float ZInfluence { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        public float DMMin { get; set; }
        public float DMMax { get; set; }
        public bool NameGiving { get; set; }

        /// <summary>
        /// Matches on either the ISO type or the MC type; both are exact, case-sensitive string
        /// comparisons.
        /// </summary>
        public override bool IsMatchingType(IToolItem item)
        {
            if (item.ClassInfo.ISOType == "310_13_ITH" || item.ClassInfo.MCType == "TURN_SOLID_CYLIND_THREAD_INTERNAL_PARTIAL")
            {
                return true;
            }
            return false;
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
        }
        public override void GetData(IToolItem item)
        {
            // The base call comes first, so every assignment below overrides whatever base.GetData
            // set.
            base.GetData(item);
            // HAND is compared as raw text with "L" and then "R". Any other value leaves
            // MasksSubNr as it was, which later steers XInfluence into its negated branch, because
            // only 244 keeps the sign.
            if (item.GetProperty("HAND") == "L")
            {
                this.MasksSubNr = 272;
            }
            if (item.GetProperty("HAND") == "R")
            {
                this.MasksSubNr = 244;
            }
            // CRE wins only when it is greater than zero; a zero or negative CRE falls back to RE.
            this.CRadius = item.GetPropertyAsFloat("CRE") > 0 ? item.GetPropertyAsFloat("CRE") : item.GetPropertyAsFloat("RE");
            this.CArc = item.GetPropertyAsFloat("PNA");
            this.UseLength = item.GetPropertyAsFloat("OHN");
            this.DMNose = item.GetPropertyAsFloat("CF");
            this.ZMin = item.GetPropertyAsFloat("TPIN");
            this.ZMax = item.GetPropertyAsFloat("TPIX");
            // Each step of this chain tests whether the text is present, not whether it is
            // positive, so a present TPN of "0" still wins over TPIX. If none of the four
            // properties is present, DMMin keeps its previous value.
            if (!string.IsNullOrEmpty(item.GetProperty<string>("TPN", this.throwIfGetDataFails)))
            {
                this.DMMin = item.GetPropertyAsFloat("TPN");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty<string>("TPIX", this.throwIfGetDataFails)))
            {
                // The most threads per inch give the smallest pitch: 25.4 / TPIX in millimetres,
                // e.g. 16 TPI gives 25.4 / 16 = 1.5875. A zero TPIX yields an infinite pitch
                // rather than an exception, because the division is done in double.
                this.DMMin = (float)(25.4 / item.GetPropertyAsFloat("TPIX"));
            }
            else if (!string.IsNullOrEmpty(item.GetProperty<string>("TP", this.throwIfGetDataFails)))
            {
                this.DMMin = item.GetPropertyAsFloat("TP");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty<string>("TPI", this.throwIfGetDataFails)))
            {
                // This is the same inch conversion as the TPIX branch, e.g. 20 TPI gives 25.4 / 20
                // = 1.27.
                this.DMMin = (float)(25.4 / item.GetPropertyAsFloat("TPI"));
            }
            // This mirrors the DMMin chain, using the upper bound TPX and the fewest threads per
            // inch, TPIN. A single-pitch insert ends up with DMMin equal to DMMax.
            if (!string.IsNullOrEmpty(item.GetProperty<string>("TPX", this.throwIfGetDataFails)))
            {
                this.DMMax = item.GetPropertyAsFloat("TPX");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty<string>("TPIN", this.throwIfGetDataFails)))
            {
                this.DMMax = (float)(25.4 / item.GetPropertyAsFloat("TPIN"));
            }
            else if (!string.IsNullOrEmpty(item.GetProperty<string>("TP", this.throwIfGetDataFails)))
            {
                this.DMMax = item.GetPropertyAsFloat("TP");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty<string>("TPI", this.throwIfGetDataFails)))
            {
                this.DMMax = (float)(25.4 / item.GetPropertyAsFloat("TPI"));
            }
            // WF is used only when it is positive, otherwise PDX is used. Either way the value is
            // positive for mask 244 and negated otherwise, e.g. WF 3 with HAND "L" gives
            // XInfluence -3.
            if (item.GetPropertyAsFloat("WF") > 0)
            {
                this.XInfluence = this.MasksSubNr == 244 ? item.GetPropertyAsFloat("WF") : -item.GetPropertyAsFloat("WF");
            }
            else
            {
                this.XInfluence = this.MasksSubNr == 244 ? item.GetPropertyAsFloat("PDX") : -item.GetPropertyAsFloat("PDX");
            }
            this.ZInfluence = item.GetPropertyAsFloat("LTA");
            // Always true for this class; nothing in this class reads it.
            this.NameGiving = true;
            // TP is tested numerically but KeyWord stores its raw text. When TP is missing or not
            // positive, the TPN text is used instead, even if it is empty.
            if (item.GetPropertyAsFloat("TP") > 0)
            {
                this.KeyWord = item.GetProperty("TP");
            }
            else
            {
                this.KeyWord = item.GetProperty("TPN");
            }
        }
    }

    class pt2_F_2 : ptGenericGrooveInsert
    {
        public float XInfluence { get; set; }
        public float CMainArc { get; set; }
        public override bool IsMatchingType(IToolItem item)
        {
            // PFS is compared as a float with exact equality, so only a value of exactly 2 selects
            // this class among the ONEDGE groove items.
            if (item.ClassInfo.ISOType == "2.F.2" || item.ClassInfo.MCType == "INSERT_IRREGULAR_RECT_GROOVE_FULL_INCLINED" || (item.ClassInfo.MCType == "INSERT_IRREGULAR_GROOVE_ONEDGE" && item.GetPropertyAsFloat("PFS") == 2))
            {
                return true;
            }
            return false;
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // GetInsertHand combines IH and HAND into one hand code. Only "L" takes the first
            // branch; every other result, including an empty one, is treated as right-handed.
            if (MCSKJInsertBase.GetInsertHand(item.GetProperty<string>("IH", this.throwIfGetDataFails), item.GetProperty<string>("HAND", this.throwIfGetDataFails)) == "L")
            {
                this.MasksSubNr = 120;
                // For the left hand, a positive PDX is used as is, otherwise half the cutting
                // width, e.g. CW 4 gives 2.
                this.XInfluence = item.GetPropertyAsFloat("PDX") > 0 ? item.GetPropertyAsFloat("PDX") : item.GetPropertyAsFloat("CW") / 2;
                // The main arc comes from the left-side angle here and from PSIRR in the
                // right-hand branch; there is no fallback if it is absent.
                this.CMainArc = item.GetPropertyAsFloat("PSIRL");
            }
            else
            {
                this.MasksSubNr = 121;
                // The right hand negates PDX and falls back to minus half the width, e.g. CW 4
                // gives -2.
                this.XInfluence = item.GetPropertyAsFloat("PDX") > 0 ? -item.GetPropertyAsFloat("PDX") : -item.GetPropertyAsFloat("CW") / 2;
                this.CMainArc = item.GetPropertyAsFloat("PSIRR");
            }

        }
    }
    class pt2_F_10 : ptGenericGrooveInsert
    {
        public override bool IsMatchingType(IToolItem item)
        {
            // PFS values 9 and 10 both map to this class, so both share the fixed mask set in
            // GetDefaults.
            if (item.ClassInfo.ISOType == "2.F.10" || item.ClassInfo.MCType == "INSERT_IRREGULAR_FULL_ROUNDED_GROOVE" || (item.ClassInfo.MCType == "INSERT_IRREGULAR_GROOVE_ONEDGE" && (item.GetPropertyAsFloat("PFS") == 9 || item.GetPropertyAsFloat("PFS") == 10)))
            {
                return true;
            }
            return false;
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            // GetData below does not touch MasksSubNr, so this default is the mask the class ends
            // up with unless base.GetData changes it.
            this.MasksSubNr = 125;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // CRE is used only when positive; otherwise RE is used, with no hand distinction.
            if (item.GetPropertyAsFloat("CRE") > 0)
            {
                this.CRadius = item.GetPropertyAsFloat("CRE");
            }
            else
            {
                this.CRadius = item.GetPropertyAsFloat("RE");
            }
        }
    }
    class pt2_F_4 : ptGenericGrooveInsert
    {
        public float XInfluence { get; set; }
        public float CMainArc { get; set; }
        public float DMNose { get; set; }
        public override bool IsMatchingType(IToolItem item)
        {
            // PFS exactly 4 selects this class among the ONEDGE groove items.
            if (item.ClassInfo.ISOType == "2.F.4" || item.ClassInfo.MCType == "INSERT_IRREGULAR_RECT_GROOVE_ONE_SIDE_CHAMFER" || (item.ClassInfo.MCType == "INSERT_IRREGULAR_GROOVE_ONEDGE" && item.GetPropertyAsFloat("PFS") == 4))
            {
                return true;
            }
            return false;
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            if (MCSKJInsertBase.GetInsertHand(item.GetProperty<string>("IH", this.throwIfGetDataFails), item.GetProperty<string>("HAND", this.throwIfGetDataFails)) == "L")
            {
                this.MasksSubNr = 123;
                // The left-hand branch prefers RER for the corner radius, and the right-hand
                // branch prefers REL. Each falls back to RE when its preferred value is not
                // positive.
                this.CRadius = item.GetPropertyAsFloat("RER") > 0 ? item.GetPropertyAsFloat("RER") : item.GetPropertyAsFloat("RE");
                this.XInfluence = item.GetPropertyAsFloat("PDX") > 0 ? item.GetPropertyAsFloat("PDX") : item.GetPropertyAsFloat("CW") / 2;
                // A positive KCHL overrides the left-side angle PSIRL, e.g. KCHL 45 with PSIRL 90
                // gives 45.
                this.CMainArc = item.GetPropertyAsFloat("KCHL") > 0 ? item.GetPropertyAsFloat("KCHL") : item.GetPropertyAsFloat("PSIRL");
            }
            else
            {
                this.MasksSubNr = 122;
                this.CRadius = item.GetPropertyAsFloat("REL") > 0 ? item.GetPropertyAsFloat("REL") : item.GetPropertyAsFloat("RE");
                // For the right hand, PDX is negated, as in pt2_F_2. Both hands fall back to half
                // of CW, signed by hand, e.g. CW 3 gives ±1.5.
                this.XInfluence = item.GetPropertyAsFloat("PDX") > 0 ? -item.GetPropertyAsFloat("PDX") : -item.GetPropertyAsFloat("CW") / 2;
                this.CMainArc = item.GetPropertyAsFloat("KCHR") > 0 ? item.GetPropertyAsFloat("KCHR") : item.GetPropertyAsFloat("PSIRR");
            }
            // DMNose is read outside the hand branches, so both hands take it from CF.
            this.DMNose = item.GetPropertyAsFloat("CF");
        }

    }
    class ptGlobalGroove : ptGenericGrooveInsert
    {
        public float XInfluence { get; set; }
        public float CMainArc { get; set; }
        public float DMNose { get; set; }
        public override bool IsMatchingType(IToolItem item)
        {

            // Matches ONEDGE groove items whose PFS text is null or empty, so it takes the ONEDGE
            // items that carry no PFS. Items with PFS 2, 4, 5, 6, 9 or 10 match the PFS-specific
            // classes, and other PFS values match neither.
            if (item.ClassInfo.MCType == "INSERT_IRREGULAR_GROOVE_ONEDGE" && string.IsNullOrEmpty(item.GetProperty<string>("PFS", this.throwIfGetDataFails)))
            {
                return true;
            }
            return false;
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // The mask is set after base.GetData and is the same for every matching item.
            // XInfluence, CMainArc and DMNose are never assigned in this class.
            this.MasksSubNr = 181;
        }
    }
    class pt202_7_2_AND_3 : ptGenericThreadInsert
    {
        public float CLength { get; set; }
        public float XInfluence { get; set; }
        public float ZInfluence { get; set; }
        public float Length { get; set; }
        public float CRadius { get; set; }
        public float CArc { get; set; }
        public float ZConflict { get; set; }
        public float ZNose { get; set; }
        public override bool IsMatchingType(IToolItem item)
        {
            // Two ISO types and three MC types all select this class, so laydown items of both
            // kinds share one mapping.
            if (item.ClassInfo.ISOType == "202_7.2" || item.ClassInfo.ISOType == "202_7.3" || item.ClassInfo.MCType == "INSERT_IRREGULAR_LAYDOWN_PARTIAL_THREAD" || item.ClassInfo.MCType == "INSERT_IRREGULAR_LAYDOWN_FULL_THREAD" || item.ClassInfo.MCType == "INSERT_IRREGULAR_THREAD_LAYDOWN")
            {
                return true;
            }
            return false;
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // The hand is resolved separately for "L", "R" and "N". If GetInsertHand returns
            // anything else, MasksSubNr, CRadius and XInfluence keep the values they had before
            // these checks.
            if (MCSKJInsertBase.GetInsertHand(item.GetProperty<string>("IH", this.throwIfGetDataFails), item.GetProperty<string>("HAND", this.throwIfGetDataFails)) == "L")
            {
                string tToothing = item.GetProperty("TTP");
                this.MasksSubNr = 127;
                // A TTP text of exactly "int" switches the left-hand mask from 127 to 274; any
                // other text keeps 127.
                if (tToothing == "int")
                {
                    this.MasksSubNr = 274;
                }
                // The radius is CRE when positive, else REL when present as text (even "0"), else
                // RE.
                if (item.GetPropertyAsFloat("CRE") > 0)
                {
                    this.CRadius = item.GetPropertyAsFloat("CRE");
                }
                else if (!string.IsNullOrEmpty(item.GetProperty<string>("REL", this.throwIfGetDataFails)))
                {
                    this.CRadius = item.GetPropertyAsFloat("REL");
                }
                else
                {
                    this.CRadius = item.GetPropertyAsFloat("RE");
                }
                // Left external keeps PDX positive and left internal negates it. The right-hand
                // branch does the reverse, so the sign flips with both hand and TTP, e.g. PDX 2
                // gives 2 for left external and -2 for left internal.
                this.XInfluence = this.MasksSubNr == 274 ? -item.GetPropertyAsFloat("PDX") : item.GetPropertyAsFloat("PDX");
            }
            if (MCSKJInsertBase.GetInsertHand(item.GetProperty<string>("IH", this.throwIfGetDataFails), item.GetProperty<string>("HAND", this.throwIfGetDataFails)) == "R")
            {
                string tToothing = item.GetProperty("TTP");
                // The right hand uses masks 126 for external and 275 for internal.
                this.MasksSubNr = 126;
                if (tToothing == "int")
                {
                    this.MasksSubNr = 275;
                }
                if (item.GetPropertyAsFloat("CRE") > 0)
                {
                    this.CRadius = item.GetPropertyAsFloat("CRE");
                }
                else if (!string.IsNullOrEmpty(item.GetProperty<string>("RER", this.throwIfGetDataFails)))
                {
                    this.CRadius = item.GetPropertyAsFloat("RER");
                }
                else
                {
                    this.CRadius = item.GetPropertyAsFloat("RE");
                }
                this.XInfluence = this.MasksSubNr == 275 ? item.GetPropertyAsFloat("PDX") : -item.GetPropertyAsFloat("PDX");
            }
            if (MCSKJInsertBase.GetInsertHand(item.GetProperty<string>("IH", this.throwIfGetDataFails), item.GetProperty<string>("HAND", this.throwIfGetDataFails)) == "N")
            {
                // The neutral hand ignores TTP, uses the left-side REL in its radius chain and
                // sets XInfluence to zero.
                this.MasksSubNr = 276;
                if (item.GetPropertyAsFloat("CRE") > 0)
                {
                    this.CRadius = item.GetPropertyAsFloat("CRE");
                }
                else if (!string.IsNullOrEmpty(item.GetProperty<string>("REL", this.throwIfGetDataFails)))
                {
                    this.CRadius = item.GetPropertyAsFloat("REL");
                }
                else
                {
                    this.CRadius = item.GetPropertyAsFloat("RE");
                }
                this.XInfluence = 0;
            }
            // KeyWord takes the TP text for every hand, with no fallback.
            this.KeyWord = item.GetProperty("TP");
            // CLength is PDPT when positive, else CDX when present. Otherwise it is derived from
            // PDX and the included angle, and if none of these apply it stays unchanged.
            if (item.GetPropertyAsFloat("PDPT") > 0)
            {
                this.CLength = item.GetPropertyAsFloat("PDPT");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty<string>("CDX", this.throwIfGetDataFails)))
            {
                this.CLength = item.GetPropertyAsFloat("CDX");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty<string>("PNA", this.throwIfGetDataFails)))
            {
                // PNA * PI / 360 is half the included angle in radians, so CLength = PDX / tan(PNA
                // / 2), e.g. PDX 1 and PNA 60 give 1 / tan(30°) ≈ 1.732. A PNA of zero makes the
                // tangent zero and the float division infinite or NaN rather than throwing.
                this.CLength = Convert.ToSingle(item.GetPropertyAsFloat("PDX") / Math.Tan(item.GetPropertyAsFloat("PNA") * Math.PI / 360.0));
            }
            this.NeckDia = item.GetPropertyAsFloat("S");
            // Length prefers INSL when its text is present and falls back to OAL only when INSL is
            // null or empty.
            if (string.IsNullOrEmpty(item.GetProperty<string>("INSL", this.throwIfGetDataFails)))
            {
                this.Length = item.GetPropertyAsFloat("OAL");
            }
            else
            {
                this.Length = item.GetPropertyAsFloat("INSL");
            }
            this.CArc = item.GetPropertyAsFloat("PNA");
            // PDY is stored negated, e.g. PDY 0.8 gives ZInfluence -0.8.
            this.ZInfluence = -item.GetPropertyAsFloat("PDY");
            // ZNose takes the IC value as is.
            this.ZNose = item.GetPropertyAsFloat("IC");
        }
    }

    class pt2_F_8_AND_9_Thread : ptGenericThreadInsert
    {
        public float CLength { get; set; }
        public float Length { get; set; }
        public float CWidth { get; set; }
        public float CFreeArc { get; set; }
        public float CRadius { get; set; }
        public float CArc { get; set; }
        public float XInfluence { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // These MC types are the only match tests; there is no ISO type test and no PFS test,
            // so every INSERT_IRREGULAR_THREAD_ONEDGE item lands here.
            if (item.ClassInfo.MCType == "INSERT_IRREGULAR_PARTIAL_THREAD_TRAPEZOID_FULL_ROUND" || item.ClassInfo.MCType == "INSERT_IRREGULAR_FULL_THREAD_TRAPEZOID_FULL_ROUND" || item.ClassInfo.MCType == "INSERT_IRREGULAR_FULL_THREAD_TRIANGULAR_FULL_ROUND" || item.ClassInfo.MCType == "INSERT_IRREGULAR_THREAD_ONEDGE")
            {
                return true;
            }
            return false;
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            // The mask is fixed here and does not depend on hand; GetData does not reassign it.
            this.MasksSubNr = 192;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // PDX is copied unsigned, unlike the hand-aware classes that negate it.
            this.XInfluence = item.GetPropertyAsFloat("PDX");
            if (item.GetPropertyAsFloat("PDPT") > 0)
            {
                this.CLength = item.GetPropertyAsFloat("PDPT");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty<string>("CDX", this.throwIfGetDataFails)))
            {
                this.CLength = item.GetPropertyAsFloat("CDX");
            }
            else if (!string.IsNullOrEmpty(item.GetProperty<string>("PNA", this.throwIfGetDataFails)))
            {
                // In this fallback, half the cutting width stands in for PDX: CW / (2 * tan(PNA /
                // 2)), e.g. CW 2 and PNA 60 give 2 / (2 * 0.577) ≈ 1.732. The double result is
                // narrowed to float by Convert.ToSingle.
                this.CLength = Convert.ToSingle(item.GetPropertyAsFloat("CW") / (2.0f * Math.Tan(item.GetPropertyAsFloat("PNA") * Math.PI / 360.0)));
            }
            if (string.IsNullOrEmpty(item.GetProperty<string>("INSL", this.throwIfGetDataFails)))
            {
                this.Length = item.GetPropertyAsFloat("OAL");
            }
            else
            {
                this.Length = item.GetPropertyAsFloat("INSL");
            }
            this.CWidth = item.GetPropertyAsFloat("CW");
            this.CFreeArc = item.GetPropertyAsFloat("AN");

            // The corner radius is CRE when positive, else RE.
            this.CRadius = item.GetPropertyAsFloat("CRE") > 0 ? item.GetPropertyAsFloat("CRE") : item.GetPropertyAsFloat("RE");
            this.CArc = item.GetPropertyAsFloat("PNA");
        }
    }
    class pt2_F_8_AND_9_Groove : ptGenericGrooveInsert
    {
        public float CMainArc { get; set; }
        public float DMNose { get; set; }
        public override bool IsMatchingType(IToolItem item)
        {
            // PFS 5 and 6 both select this class among the ONEDGE groove items, alongside the two
            // trapezoid and triangular MC types.
            if (item.ClassInfo.MCType == "INSERT_IRREGULAR_TRAPEZOID_GROOVE_FULL_ROUND" || item.ClassInfo.MCType == "INSERT_IRREGULAR_TRIANGULAR_GROOVE_FULL_ROUND" || (item.ClassInfo.MCType == "INSERT_IRREGULAR_GROOVE_ONEDGE" && (item.GetPropertyAsFloat("PFS") == 5 || item.GetPropertyAsFloat("PFS") == 6)))
            {
                return true;
            }
            return false;
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            // The mask is the same 124 that pt2_F_6 sets, though the two classes fill different
            // fields.
            this.MasksSubNr = 124;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // The angle is used only when its text is present; otherwise CMainArc keeps its
            // previous value.
            if (!string.IsNullOrEmpty(item.GetProperty<string>("PNA", this.throwIfGetDataFails)))
            {
                // This is the flank angle measured from the included angle, (180 - PNA) / 2, e.g.
                // PNA 60 gives 60 and PNA 30 gives 75.
                this.CMainArc = (180 - item.GetPropertyAsFloat("PNA")) / 2;
            }
            this.DMNose = item.GetPropertyAsFloat("CF");
        }
    }
    class pt2_F_6 : ptGenericThreadInsert
    {
        public float CLength { get; set; }
        public float Length { get; set; }
        public float CWidth { get; set; }
        public float CMainArc { get; set; }
        public float CFreeArc { get; set; }
        public float DMNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // Although this class derives from the thread insert base, it also matches the
            // trapezoid groove MC type.
            if (item.ClassInfo.ISOType == "2.F.6" || item.ClassInfo.MCType == "INSERT_IRREGULAR_PARTIAL_THREAD_TRAPEZOID" || item.ClassInfo.MCType == "INSERT_IRREGULAR_TRAPEZOID_GROOVE" || item.ClassInfo.MCType == "INSERT_IRREGULAR_FULL_THREAD_TRAPEZOID")
            {
                return true;
            }
            return false;
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 124;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // There is no presence check on CDX here. A non-positive PDPT always falls back to
            // CDX, whatever that returns.
            this.CLength = item.GetPropertyAsFloat("PDPT") > 0 ? item.GetPropertyAsFloat("PDPT") : item.GetPropertyAsFloat("CDX");
            if (string.IsNullOrEmpty(item.GetProperty<string>("INSL", this.throwIfGetDataFails)))
            {
                this.Length = item.GetPropertyAsFloat("OAL");
            }
            else
            {
                this.Length = item.GetPropertyAsFloat("INSL");
            }
            // CW is preferred when positive, else BW.
            this.CWidth = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("BW");
            // A positive PAL is used directly; otherwise the angle is derived from PNA as (180 -
            // PNA) / 2, e.g. PNA 29 gives 75.5.
            this.CMainArc = item.GetPropertyAsFloat("PAL") > 0 ? item.GetPropertyAsFloat("PAL") : (180 - item.GetPropertyAsFloat("PNA")) / 2;
            this.CFreeArc = item.GetPropertyAsFloat("AN");
            this.DMNose = item.GetPropertyAsFloat("CF");
        }
    }

    class pt202_7_5 : ptGenericThreadInsert
    {
        public float Length { get; set; }
        public float CLength { get; set; }
        public float CArc { get; set; }
        public float CRadius { get; set; }
        public float ZConflict { get; set; }
        public override bool IsMatchingType(IToolItem item)
        {
            // Only one ISO type and one MC type select this class.
            if (item.ClassInfo.ISOType == "202_7.5" || item.ClassInfo.MCType == "INSERT_IRREGULAR_THREAD_CHASER")
            {
                return true;
            }
            return false;
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 201;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            // CLength is PDPT when positive, else CDX, with no included-angle fallback as in the
            // laydown class.
            this.CLength = item.GetPropertyAsFloat("PDPT") > 0 ? item.GetPropertyAsFloat("PDPT") : item.GetPropertyAsFloat("CDX");
            // Unlike the other thread classes, Length has no OAL fallback; it takes INSL as is.
            this.Length = item.GetPropertyAsFloat("INSL");
            this.CArc = item.GetPropertyAsFloat("PNA");
            this.CRadius = item.GetPropertyAsFloat("CRE");
            // PDY is stored with its sign unchanged, whereas pt202_7_2_AND_3 negates PDY into
            // ZInfluence.
            this.ZConflict = item.GetPropertyAsFloat("PDY");
            // KeyWord is the TP text, as in the laydown thread class.
            this.KeyWord = item.GetProperty("TP");
        }
    }
}
