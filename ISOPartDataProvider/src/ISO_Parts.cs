/*
 * Maps a tool item, read through IToolItem as named string, float, short and boolean properties,
 * onto typed part records for reamers and indexable inserts. Each class pairs IsMatchingType,
 * which tests the item's ISOType, MCType or properties, with GetDefaults, which sets MaskNr,
 * MasksSubNr and flags, and GetData, which copies or derives the dimensions. Overrides call the
 * base method first and then overwrite fields, so the most derived class decides each final value.
 * Many insert classes choose MasksSubNr in GetData from IFS; an IFS value outside 1 to 7 leaves
 * whatever MasksSubNr the object already held, such as the value GetDefaults set.
 */
using System;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Reamer record matched by ISOType 312_5 or 312_6 or by MCType. GetData fills the fields along
    /// one of two paths, chosen by whether TG is positive, and then reads the adjustment fields the
    /// same way on both paths.
    /// </summary>
    class ptReamer_Index_Cylindrical_312_5 : ISOPartDataBase
    {
        /// <summary>
        /// Set to true by GetDefaults; GetData never changes it.
        /// </summary>
        public bool NameGiving { get; set; }

        public short WearPart { get; set; }

        /// <summary>
        /// Filled from DTAN, computed from DC, LDC and TG, or copied from DC, depending on the path
        /// GetData takes.
        /// </summary>
        public float DMC { get; set; }

        public float NeckDia { get; set; }

        public float UseLength { get; set; }

        public float CLength { get; set; }

        public float Length { get; set; }

        public float ZInfluence { get; set; }

        public float CArc { get; set; }

        public float DMConflict { get; set; }

        public float ZConflict { get; set; }

        /// <summary>
        /// Written only on the path where TG is not positive; on the other path it keeps its
        /// earlier value.
        /// </summary>
        public float ZNose { get; set; }

        /// <summary>
        /// Like ZNose, written only on the path where TG is not positive, where it is rounded to
        /// three decimals.
        /// </summary>
        public float CWidth { get; set; }

        public string KeyWord { get; set; }

        public short Teeth { get; set; }

        public bool CenterCut { get; set; }

        public bool AdjZ { get; set; }

        public float ZMin { get; set; }

        public float ZMax { get; set; }

        /// <summary>
        /// Written only on the path where TG is positive; otherwise it keeps its earlier value.
        /// </summary>
        public float DMNose { get; set; }
        /// <summary>
        /// Holds the raw LDC value, and is written only on the path where TG is positive.
        /// </summary>
        public float DMMin { get; set; }


        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "312_5" || item.ClassInfo.ISOType == "312_6" || item.ClassInfo.MCType == "REAMER_INDEX_CYLINDRICAL";
        }

        #region IPart Members

        /// <summary>
        /// Runs the base defaults first so that these mask numbers and flags are not overwritten by
        /// them.
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 5;
            this.MasksSubNr = 49;
            this.WearPart = 0;
            this.NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // A positive TG selects the path that uses TG in its formulas, and it also keeps 1 /
            // TG in the KeyWord below from dividing by zero. Zero, a negative value or a missing
            // value selects the path driven by PLGANG and PLGL.
            if (item.GetPropertyAsFloat("TG") > 0)
            {
                // DTAN wins when positive; otherwise the value is DC minus LDC times TG. For
                // example, DC 10, LDC 20 and TG 0.05 give 10 - 20 * 0.05 = 9.
                this.DMC = (item.GetPropertyAsFloat("DTAN") > 0) ? item.GetPropertyAsFloat("DTAN") : (item.GetPropertyAsFloat("DC") - item.GetPropertyAsFloat("LDC") * item.GetPropertyAsFloat("TG"));
                this.CLength = item.GetPropertyAsFloat("APMX");
                // SIG wins when positive; otherwise the atan of TG / 2, in radians, is scaled by
                // the constant. For example, TG 0.1 gives atan(0.05) ≈ 0.04996, and 0.04996 *
                // 114.59156 ≈ 5.725.
                this.CArc = (item.GetPropertyAsFloat("SIG") > 0) ? item.GetPropertyAsFloat("SIG") : ((float)Math.Atan(item.GetPropertyAsFloat("TG") / 2) * 114.59156f);
                this.NeckDia = item.GetPropertyAsFloat("DN");
                this.UseLength = item.GetPropertyAsFloat("LU");
                // DF wins when positive; otherwise the larger of DCON and DCONMS is used, which is
                // 0 when both are missing.
                this.DMConflict = (item.GetPropertyAsFloat("DF") > 0) ? item.GetPropertyAsFloat("DF") : Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
                // OAL - LS when LS is positive, else 0. A positive LBX below replaces this, so OAL
                // 100 and LS 40 give 60, but LBX 55 makes the result 55.
                this.ZConflict = item.GetPropertyAsFloat("LS") > 0 ? (item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS")) : 0;

                if (item.GetPropertyAsFloat("LBX") > 0)
                {
                    this.ZConflict = item.GetPropertyAsFloat("LBX");
                }

                this.Length = item.GetPropertyAsFloat("OAL");
                // When a nonzero OAL equals LPR, OAL - LS is used. Otherwise the order of
                // preference is a positive LPR, then OAL - LS when OAL is positive, then LF. For
                // example, OAL 100, LPR 100 and LS 40 give 60, while LPR 0 and OAL 0 fall through
                // to LF.
                if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
                {
                    this.ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
                }
                else
                {
                    this.ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : (item.GetPropertyAsFloat("OAL") > 0 ? (item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS")) : item.GetPropertyAsFloat("LF"));
                }
                // DTAX wins when positive; otherwise DC is widened by TG over the span from LDC to
                // APMX. For example, DC 10, APMX 30, LDC 20 and TG 0.05 give 10 + (30 - 20) * 0.05
                // = 10.5.
                this.DMNose = (item.GetPropertyAsFloat("DTAX") > 0) ? item.GetPropertyAsFloat("DTAX") : (item.GetPropertyAsFloat("DC") + (item.GetPropertyAsFloat("APMX") - item.GetPropertyAsFloat("LDC")) * item.GetPropertyAsFloat("TG"));
                this.DMMin = item.GetPropertyAsFloat("LDC");
                // Joins the raw DC text with the reciprocal of TG. For example, DC "10" and TG
                // 0.25 give "10 / 1:4". The reciprocal is formatted by float.ToString with the
                // current culture.
                this.KeyWord = item.GetProperty("DC") + " / 1:" + (1 / item.GetPropertyAsFloat("TG")).ToString();
                this.Teeth = item.GetPropertyAsShort("ZEFF");
                // True only for the exact string "1". Any other value, or a missing one, gives
                // false.
                this.CenterCut = item.GetProperty("IsCenterCutting") == "1";
            }
            else
            {
                // On this path DC is copied unchanged, with no taper correction.
                this.DMC = item.GetPropertyAsFloat("DC");
                this.CLength = item.GetPropertyAsFloat("APMX");
                // Doubles the PLGANG angle. For example, PLGANG 45 gives a CArc of 90.
                this.CArc = 2 * item.GetPropertyAsFloat("PLGANG");
                this.NeckDia = item.GetPropertyAsFloat("DN");
                this.UseLength = item.GetPropertyAsFloat("LU");
                this.DMConflict = (item.GetPropertyAsFloat("DF") > 0) ? item.GetPropertyAsFloat("DF") : Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
                this.ZConflict = item.GetPropertyAsFloat("LS") > 0 ? (item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS")) : 0;

                if (item.GetPropertyAsFloat("LBX") > 0)
                {
                    this.ZConflict = item.GetPropertyAsFloat("LBX");
                }

                this.Length = item.GetPropertyAsFloat("OAL");
                if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
                {
                    this.ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
                }
                else
                {
                    this.ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : (item.GetPropertyAsFloat("OAL") > 0 ? (item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS")) : item.GetPropertyAsFloat("LF"));
                }
                this.ZNose = item.GetPropertyAsFloat("PLGL");
                // Subtracts twice PLGL times tan(PLGANG) from DC, with PLGANG converted from
                // degrees to radians, and rounds the result to three decimals. For example, DC 10,
                // PLGL 0.5 and PLGANG 45 give 10 - 2 * 0.5 * 1 = 9.000. When PLGL or PLGANG is 0,
                // the result is just DC.
                this.CWidth = (float)Math.Round(Convert.ToSingle(item.GetPropertyAsFloat("DC") - 2 * item.GetPropertyAsFloat("PLGL") * Math.Tan(item.GetPropertyAsFloat("PLGANG") * Math.PI / 180)), 3);
                // Unlike the TG path, KeyWord here is only the DC text, with no ratio appended.
                this.KeyWord = item.GetProperty("DC");
                this.Teeth = item.GetPropertyAsShort("ZEFF");
                this.CenterCut = item.GetProperty("IsCenterCutting") == "1";
            }

            // Read after the branch, so both paths fill the adjustment flag and its range in the
            // same way. AdjZ is true only when ADJBY is exactly "1".
            this.AdjZ = item.GetProperty("ADJBY") == "1";
            this.ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            this.ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
        }
        #endregion
    }

    /// <summary>
    /// Shared base for the insert records. Its GetData sets Design, KeyWord and Sense, and sets
    /// Sort only for one dataSource value; subclasses add the geometry afterwards.
    /// </summary>
    class MCSPJInsertBase : ISOPartDataBase
    {
        /// <summary>
        /// R is checked before L in either argument, so IH "L" with HAND "R" gives "R". When
        /// neither argument is R or L, including when both are null, the result is "N".
        /// </summary>
        public static string GetInsertHand(string IH, string HAND)
        {
            if (IH == "R" || HAND == "R")
                return "R";
            else if (IH == "L" || HAND == "L")
                return "L";
            else
                return "N";
        }

        public bool Cutter { get; set; }

        public short WearPart { get; set; }

        public float NeckDia { get; set; }

        public float CFreeArc { get; set; }

        public float CRadius { get; set; }

        public float ZNose { get; set; }

        public string Adapt { get; set; }

        public string KeyWord { get; set; }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.Design = item.GetProperty("CBMD");

            // Sort is built from GRADE and COATN only for this dataSource value; for any other
            // source it keeps the value the base GetData left.
            if (item.GetProperty("dataSource") == "Tooltracer")
                this.Sort = item.GetProperty("GRADE") + " / " + item.GetProperty("COATN");

            this.KeyWord = item.GetProperty("RE");
            string localHand = GetInsertHand(item.GetProperty("IH"), item.GetProperty("HAND"));

            // Encodes the hand from GetInsertHand as a number: R becomes 2, L becomes 3 and N
            // becomes 1.
            this.Sense = (short)(localHand == "R" ? 2 : (localHand == "L" ? 3 : 1));
        }
    }

    /// <summary>
    /// Adds the cutting length and angle fields that most insert shapes fill; pt201_53_R derives
    /// from MCSPJInsertBase directly and declares its own CLength.
    /// </summary>
    class MCSPJInsertBaseExt : MCSPJInsertBase
    {
        public float CLength { get; set; }

        public float CArc { get; set; }
    }

    /// <summary>
    /// Common insert geometry used by the square, rhombic, rhomboid and irregular-insert classes.
    /// Subclasses set MasksSubNr and may overwrite ZNose, CWidth or DMNose after this GetData runs.
    /// </summary>
    class ptGenericRhombInsert : MCSPJInsertBaseExt
    {
        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 13;
            // Every insert default sets Cutter to true and WearPart to 1, unlike the reamer, which
            // uses 0.
            this.Cutter = true;
            this.WearPart = 1;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.NeckDia = item.GetPropertyAsFloat("S");
            this.CLength = item.GetPropertyAsFloat("L");
            this.CFreeArc = item.GetPropertyAsFloat("AN");
            this.CRadius = item.GetPropertyAsFloat("RE");
            this.CArc = item.GetPropertyAsFloat("EPSR");
            // ZNose defaults to IC here; pt201_513_S and pt201_52_A_AND_B replace it with their
            // own fallbacks.
            this.ZNose = item.GetPropertyAsFloat("IC");
            this.Adapt = item.GetProperty("IFS");
        }
    }

    /// <summary>
    /// Square insert record, matched by ISOType or by MCType INSERT_SQUARE. Its MasksSubNr 97, 98
    /// or 99 is chosen from IFS.
    /// </summary>
    class pt201_513_S : ptGenericRhombInsert
    {
        public float DMNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "201_5.1.3_S" || item.ClassInfo.MCType == "INSERT_SQUARE";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 97;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // The short value from IFS is widened to int. The three tests below cover the values 1
            // to 7; any other value keeps the current MasksSubNr.
            int localIFS = item.GetPropertyAsShort("IFS");

            if (localIFS == 1 || localIFS == 5 || localIFS == 6 || localIFS == 7)
                this.MasksSubNr = 97;

            if (localIFS == 2)
                this.MasksSubNr = 98;

            if (localIFS == 3 || localIFS == 4)
                this.MasksSubNr = 99;

            // IC is used when positive, and otherwise the value falls back to L.
            this.ZNose = item.GetPropertyAsFloat("IC") > 0 ? item.GetPropertyAsFloat("IC") : item.GetPropertyAsFloat("L");
            this.DMNose = item.GetPropertyAsFloat("BS");
            this.Adapt = item.GetProperty("IFS");
        }

        #endregion
    }

    /// <summary>
    /// Groups the three rhombic insert records, which share the test conditions and differ only in
    /// the angle bucket that Rhombic_AssignAngle returns.
    /// </summary>
    class pt201_513_C_AND_D : ptGenericRhombInsert
    {
        /// <summary>
        /// Buckets an angle into one of three labels: below 45 gives "35", below 70 gives "55", and
        /// anything else gives "80". For example, EPSR 55 gives "55" and EPSR 80 gives "80". A
        /// missing EPSR read as 0 lands in "35".
        /// </summary>
        public static string Rhombic_AssignAngle(float EPSR)
        {
            if (EPSR < 45) return "35";
            if (EPSR < 70) return "55";
            return "80";
        }
    }

    class pt201_513_C_AND_D_100 : pt201_513_C_AND_D
    {
        public override bool IsMatchingType(IToolItem item)
        {
            // The shape test, an MCType, a specific ISOType, or the generic ISOType with SC C or
            // D, must hold together with the "80" angle bucket. Because the buckets do not
            // overlap, an item matches only one of the three C_AND_D classes when their shape
            // tests agree.
            return (item.ClassInfo.MCType == "INSERT_RHOMBIC" || item.ClassInfo.ISOType == "201_5.1.3_C" || item.ClassInfo.ISOType == "201_5.1.3_D" ||
                (item.ClassInfo.ISOType == "201_5.1.3" && (item.GetProperty("SC") == "C" || item.GetProperty("SC") == "D"))) &&
                Rhombic_AssignAngle(item.GetPropertyAsFloat("EPSR")) == "80";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 100;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            int localIFS = item.GetPropertyAsShort("IFS");

            // IFS 1, 5, 6 and 7 map to 100, IFS 2 maps to 101, and IFS 3 and 4 map to 102.
            if (localIFS == 1 || localIFS == 5 || localIFS == 6 || localIFS == 7)
                this.MasksSubNr = 100;

            if (localIFS == 2)
                this.MasksSubNr = 101;

            if (localIFS == 3 || localIFS == 4)
                this.MasksSubNr = 102;

            this.Adapt = item.GetProperty("IFS");
        }

        #endregion
    }

    class pt201_513_C_AND_D_103 : pt201_513_C_AND_D
    {
        public override bool IsMatchingType(IToolItem item)
        {
            // Same shape test as the 80 bucket, but requires the "55" bucket, so EPSR values from
            // 45 up to just below 70 land here.
            return (item.ClassInfo.MCType == "INSERT_RHOMBIC" || item.ClassInfo.ISOType == "201_5.1.3_C" || item.ClassInfo.ISOType == "201_5.1.3_D" ||
                (item.ClassInfo.ISOType == "201_5.1.3" && (item.GetProperty("SC") == "C" || item.GetProperty("SC") == "D"))) &&
                Rhombic_AssignAngle(item.GetPropertyAsFloat("EPSR")) == "55";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 103;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            int localIFS = item.GetPropertyAsShort("IFS");

            // IFS 1, 5, 6 and 7 map to 103, IFS 2 maps to 104, and IFS 3 and 4 map to 105.
            if (localIFS == 1 || localIFS == 5 || localIFS == 6 || localIFS == 7)
                this.MasksSubNr = 103;

            if (localIFS == 2)
                this.MasksSubNr = 104;

            if (localIFS == 3 || localIFS == 4)
                this.MasksSubNr = 105;

            this.Adapt = item.GetProperty("IFS");
        }

        #endregion
    }

    class pt201_513_C_AND_D_106 : pt201_513_C_AND_D
    {
        public override bool IsMatchingType(IToolItem item)
        {
            // Also accepts ISOType 201_5.1.3_V, and requires the "35" bucket, so EPSR values below
            // 45, including a missing 0, land here.
            return (item.ClassInfo.MCType == "INSERT_RHOMBIC" || item.ClassInfo.ISOType == "201_5.1.3_C" || item.ClassInfo.ISOType == "201_5.1.3_D" || item.ClassInfo.ISOType == "201_5.1.3_V" ||
                (item.ClassInfo.ISOType == "201_5.1.3" && (item.GetProperty("SC") == "C" || item.GetProperty("SC") == "D"))) &&
                Rhombic_AssignAngle(item.GetPropertyAsFloat("EPSR")) == "35";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 106;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            int localIFS = item.GetPropertyAsShort("IFS");

            // IFS 1, 5, 6 and 7 map to 106, IFS 2 maps to 107, and IFS 3 and 4 map to 108.
            if (localIFS == 1 || localIFS == 5 || localIFS == 6 || localIFS == 7)
                this.MasksSubNr = 106;

            if (localIFS == 2)
                this.MasksSubNr = 107;

            if (localIFS == 3 || localIFS == 4)
                this.MasksSubNr = 108;

            this.Adapt = item.GetProperty("IFS");
        }

        #endregion
    }

    /// <summary>
    /// Triangle-type insert record matched by two ISOTypes. It fills its geometry itself instead of
    /// inheriting it from ptGenericRhombInsert, and it defaults the angle when EPSR is missing.
    /// </summary>
    class pt201_512_T : MCSPJInsertBaseExt
    {
        public bool Adapter { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "201_5.1.1_T" || item.ClassInfo.ISOType == "201_5.1.2_T";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 13;
            this.MasksSubNr = 94;
            this.Cutter = true;
            this.WearPart = 1;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            int localIFS = item.GetPropertyAsShort("IFS");

            // IFS 1, 5, 6 and 7 map to 94, IFS 2 maps to 95, and IFS 3 and 4 map to 96.
            if (localIFS == 1 || localIFS == 5 || localIFS == 6 || localIFS == 7)
                this.MasksSubNr = 94;

            if (localIFS == 2)
                this.MasksSubNr = 95;

            if (localIFS == 3 || localIFS == 4)
                this.MasksSubNr = 96;

            this.NeckDia = item.GetPropertyAsFloat("S");
            this.CLength = item.GetPropertyAsFloat("L");
            this.CFreeArc = item.GetPropertyAsFloat("AN");
            this.CRadius = item.GetPropertyAsFloat("RE");
            // A missing or non-positive EPSR falls back to a fixed 60, so CArc is never left at 0
            // for this shape.
            this.CArc = item.GetPropertyAsFloat("EPSR") > 0 ? item.GetPropertyAsFloat("EPSR") : 60;
            this.ZNose = item.GetPropertyAsFloat("IC");
            this.Adapter = item.GetPropertyAsBoolean("DC");
            this.Adapt = item.GetProperty("IFS");
        }

        #endregion
    }

    /// <summary>
    /// Insert record that derives CLength, CRadius and ZNose from IC alone and sets no CArc.
    /// </summary>
    class pt201_53_R : MCSPJInsertBase
    {
        public float CLength { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "201_5.3_R";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 13;
            this.MasksSubNr = 114;
            this.Cutter = true;
            this.WearPart = 1;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            int localIFS = item.GetPropertyAsShort("IFS");

            // IFS 1, 5, 6 and 7 map to 114, IFS 2 maps to 115, and IFS 3 and 4 map to 116.
            if (localIFS == 1 || localIFS == 5 || localIFS == 6 || localIFS == 7)
                this.MasksSubNr = 114;

            if (localIFS == 2)
                this.MasksSubNr = 115;

            if (localIFS == 3 || localIFS == 4)
                this.MasksSubNr = 116;

            this.CLength = item.GetPropertyAsFloat("IC");
            this.NeckDia = item.GetPropertyAsFloat("S");
            this.CFreeArc = item.GetPropertyAsFloat("AN");
            // The radius is half of IC. For example, IC 12 gives a CRadius of 6.
            this.CRadius = item.GetPropertyAsFloat("IC") / 2;
            this.ZNose = item.GetPropertyAsFloat("IC");
            this.Adapt = item.GetProperty("IFS");
        }

        #endregion
    }

    /// <summary>
    /// Base for the polygon insert records. It matches only the literal ISOType "-", while its
    /// subclasses match their own ISOTypes and inherit this GetData.
    /// </summary>
    class ptRegularPolygon : MCSPJInsertBaseExt
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "-";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 13;
            this.Cutter = true;
            this.WearPart = 1;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.NeckDia = item.GetPropertyAsFloat("S");
            this.CLength = item.GetPropertyAsFloat("L");
            this.CFreeArc = item.GetPropertyAsFloat("AN");
            this.CRadius = item.GetPropertyAsFloat("RE");
            this.CArc = item.GetPropertyAsFloat("EPSR");
            this.ZNose = item.GetPropertyAsFloat("IC");
            this.Adapt = item.GetProperty("IFS");
        }

        #endregion
    }

    class pt201_515_W : ptRegularPolygon
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "201_5.1.5_W";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 111;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            int localIFS = item.GetPropertyAsShort("IFS");

            // IFS 1, 5, 6 and 7 map to 111, IFS 2 maps to 112, and IFS 3 and 4 map to 113.
            if (localIFS == 1 || localIFS == 5 || localIFS == 6 || localIFS == 7)
                this.MasksSubNr = 111;

            if (localIFS == 2)
                this.MasksSubNr = 112;

            if (localIFS == 3 || localIFS == 4)
                this.MasksSubNr = 113;

            this.Adapt = item.GetProperty("IFS");
        }

        #endregion
    }

    /// <summary>
    /// Has no IFS mapping, so MasksSubNr stays at 215 from GetDefaults, and the geometry comes from
    /// ptRegularPolygon.GetData.
    /// </summary>
    class pt201_514_H : ptRegularPolygon
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "201_5.1.4_H";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 215;
        }

        #endregion
    }

    /// <summary>
    /// Matches ISOType 201_5.1.4_O and fixes MasksSubNr at 217; like the other polygon classes
    /// without an IFS mapping, it inherits GetData unchanged.
    /// </summary>
    class pt201_513_O : ptRegularPolygon
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "201_5.1.4_O";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 217;
        }

        #endregion
    }

    /// <summary>
    /// Insert record with no IFS mapping, so MasksSubNr stays at 109. W1 feeds both CWidth and
    /// ZNose.
    /// </summary>
    class pt201_52_L : MCSPJInsertBaseExt
    {
        public float CWidth { get; set; }

        public float DMNose { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "201_5.2_L";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 13;
            this.MasksSubNr = 109;
            this.Cutter = true;
            this.WearPart = 1;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.NeckDia = item.GetPropertyAsFloat("S");
            this.CLength = item.GetPropertyAsFloat("L");
            this.CWidth = item.GetPropertyAsFloat("W1");
            this.CFreeArc = item.GetPropertyAsFloat("AN");
            this.CRadius = item.GetPropertyAsFloat("RE");
            this.CArc = item.GetPropertyAsFloat("EPSR");
            this.ZNose = item.GetPropertyAsFloat("W1");
            // BS is used when positive; otherwise the value falls back to BCH.
            this.DMNose = item.GetPropertyAsFloat("BS") > 0 ? item.GetPropertyAsFloat("BS") : item.GetPropertyAsFloat("BCH");
            this.Adapt = item.GetProperty("IFS");
        }

        #endregion
    }

    /// <summary>
    /// Groups the three rhomboid insert records, which share GetData and differ only in the angle
    /// bucket from Rhomboid_AssignAngle and in their MasksSubNr.
    /// </summary>
    class pt201_52_A_AND_B : ptGenericRhombInsert
    {
        public float CWidth { get; set; }

        /// <summary>
        /// Buckets an angle into one of three labels: below 70 gives "55", below 83 gives "82", and
        /// anything else gives "85". For example, EPSR 82.5 gives "82" and EPSR 83 gives "85". A
        /// missing EPSR read as 0 gives "55".
        /// </summary>
        public static string Rhomboid_AssignAngle(float EPSR)
        {
            if (EPSR < 70) return "55";
            if (EPSR < 83) return "82";
            return "85";
        }

        public float DMNose { get; set; }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MaskNr = 13;
            this.Cutter = true;
            this.WearPart = 1;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            this.DMNose = item.GetPropertyAsFloat("BS") > 0 ? item.GetPropertyAsFloat("BS") : item.GetPropertyAsFloat("BCH");
            // W1 is used when positive and otherwise the value falls back to IC, for both ZNose
            // and CWidth, which therefore always end up equal.
            this.ZNose = (item.GetPropertyAsFloat("W1")) > 0 ? item.GetPropertyAsFloat("W1") : item.GetPropertyAsFloat("IC");
            this.CWidth = (item.GetPropertyAsFloat("W1")) > 0 ? item.GetPropertyAsFloat("W1") : item.GetPropertyAsFloat("IC");

        }

        #endregion
    }

    class pt201_52_A_AND_B_110 : pt201_52_A_AND_B
    {
        public override bool IsMatchingType(IToolItem item)
        {
            // The shape test must hold together with the "55" bucket, which covers EPSR below 70.
            return (item.ClassInfo.ISOType == "201_5.2_A" || item.ClassInfo.ISOType == "201_5.2_B" || item.ClassInfo.MCType == "INSERT_RHOMBOIDAL" ||
                   (item.ClassInfo.ISOType == "201_5.2" && (item.GetProperty("SC") == "A" || item.GetProperty("SC") == "B"))) &&
                   Rhomboid_AssignAngle(item.GetPropertyAsFloat("EPSR")) == "55";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 110;
        }

        #endregion
    }

    class pt201_52_A_AND_B_205 : pt201_52_A_AND_B
    {
        public override bool IsMatchingType(IToolItem item)
        {
            // The shape test must hold together with the "85" bucket, which covers EPSR of 83 or
            // more.
            return (item.ClassInfo.ISOType == "201_5.2_A" || item.ClassInfo.ISOType == "201_5.2_B" || item.ClassInfo.MCType == "INSERT_RHOMBOIDAL" ||
                   (item.ClassInfo.ISOType == "201_5.2" && (item.GetProperty("SC") == "A" || item.GetProperty("SC") == "B"))) &&
                   Rhomboid_AssignAngle(item.GetPropertyAsFloat("EPSR")) == "85";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 205;
        }

        #endregion
    }

    class pt201_52_A_AND_B_206 : pt201_52_A_AND_B
    {
        public override bool IsMatchingType(IToolItem item)
        {
            // The shape test must hold together with the "82" bucket, which covers EPSR from 70 up
            // to just below 83.
            return (item.ClassInfo.ISOType == "201_5.2_A" || item.ClassInfo.ISOType == "201_5.2_B" || item.ClassInfo.MCType == "INSERT_RHOMBOIDAL" ||
                   (item.ClassInfo.ISOType == "201_5.2" && (item.GetProperty("SC") == "A" || item.GetProperty("SC") == "B"))) &&
                   Rhomboid_AssignAngle(item.GetPropertyAsFloat("EPSR")) == "82";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 206;
        }

        #endregion
    }

    class pt201_514_P : ptRegularPolygon
    {
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "201_5.1.4_P";
        }

        #region IPart Members

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 216;
        }

        #endregion
    }

    /// <summary>
    /// Irregular insert record matched by ISOType 202_5 or by two MCType values. MasksSubNr can
    /// come from the item's own attribute, and that number then selects extra field overrides for
    /// one dataSource.
    /// </summary>
    class pt202_5 : ptGenericRhombInsert
    {
        public float DMNose { get; set; }

        public float CWidth { get; set; }

        public float DMMin { get; set; }

        public float DMMax { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "202_5" || item.ClassInfo.MCType == "INSERT_IRREGULAR_MILLING" ||
                   item.ClassInfo.MCType == "INSERT_IRREGULAR_DRILLING";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 180;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Only a positive attribute value replaces the default of 180; zero or a negative
            // number keeps it.
            short localMasksSubNr = Convert.ToInt16(item.GetAttributeValue("MasksSubNr"));

            if (localMasksSubNr > 0)
                this.MasksSubNr = localMasksSubNr;

            // The four checks below test MasksSubNr after the attribute override, so each fires
            // only when that number came from the attribute, and at most one of them fires. Each
            // of them clears CArc.
            if (item.GetProperty("dataSource") == "Tooltracer" && MasksSubNr == 118)
            {
                this.CArc = 0;
            }
            if (item.GetProperty("dataSource") == "Tooltracer" && MasksSubNr == 218)
            {
                this.CArc = 0;
                // For sub number 218, CLength takes RE in place of the L value set by the base
                // GetData.
                this.CLength = item.GetPropertyAsFloat("RE");
            }
            if (item.GetProperty("dataSource") == "Tooltracer" && MasksSubNr == 117)
            {
                this.CArc = 0;
                this.DMNose = item.GetPropertyAsFloat("BS");
                // W1 is used when positive; otherwise the value falls back to IC, as in
                // pt201_52_A_AND_B.
                this.CWidth = (item.GetPropertyAsFloat("W1")) > 0 ? item.GetPropertyAsFloat("W1") : item.GetPropertyAsFloat("IC");
            }
            if (item.GetProperty("dataSource") == "Tooltracer" && MasksSubNr == 292)
            {
                this.CArc = 0;
                this.CWidth = (item.GetPropertyAsFloat("W1")) > 0 ? item.GetPropertyAsFloat("W1") : item.GetPropertyAsFloat("IC");
                // For sub number 292, DMMin and DMMax come from RE1 and BSR; no other path fills
                // them.
                this.DMMin = item.GetPropertyAsFloat("RE1");
                this.DMMax = item.GetPropertyAsFloat("BSR");
            }
        }
    }
}
