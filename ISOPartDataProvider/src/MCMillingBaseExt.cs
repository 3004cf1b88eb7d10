using System;
using System.Linq;

using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{
    /// <summary>
    /// extended "Mask 1" for all milling tools inheriting this base class.
    /// </summary>
    public class MCMillingBaseExt : MCMillingBase
    {
        #region MC Type "MILL"
        /// <summary>
        /// Mask 1, item3.10.1 = mc parameter TD30301
        /// Neck diameter
        /// </summary>
        public float NeckDia { get; set; }
        /// <summary>
        /// Mask 1, item3.10.2 = mc parameter TD30302
        /// Permissible shaft length/drive depth/regrind limit
        /// </summary>
        public float UseLength { get; set; }
        /// <summary>
        /// Mask 1, item3.7.2 = mc parameter TD3607
        /// Z offset during tool changing, requires value
        /// </summary>
        public float ZConflict { get; set; }

        /// <summary>
        /// Mask 1, item3.4.1 = mc parameter TD34601
        /// Z-offset automatically tracked during tool processing
        /// </summary>
        public bool AdjZ { get; set; }
        /// <summary>
        /// Mask 1, item3.4.1.1 = mc parameter TD346011
        /// Minimum synchronous value, minimum dimensional correction
        /// </summary>
        public float ZMin { get; set; }
        /// <summary>
        /// Mask 1, item3.4.1.2 = mc parameter TD346012
        /// Maximum synchronous value, max. dim. correction
        /// </summary>
        public float ZMax { get; set; }
        #endregion MC Type "MILL"


        /// <summary>
        /// Mask 2 is set after the base defaults so it overrides whatever the base set.
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();

            MaskNr = 2;

            Cutter = true;
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Only the exact string "1" enables the tracked Z offset.
            AdjZ = item.GetProperty("ADJBY") == "1" ? true : false;
            ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
            KeyWord = item.GetProperty("DC");
            // Always contains " / " even when GRADE or COATN is missing.
            Sort = item.GetProperty("GRADE") + " / " + item.GetProperty("COATN");
            // Falls back to ZEFP only when NOF is null or empty. An NOF of "0" is still used as it
            // stands.
            Teeth = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
        }

    }

    /// <summary>
    /// extended "Mask 1" for "Generic MC Type "MILL_GENERIC_MILL""
    /// </summary>
    class ptGenericMill : MCMillingBase
    {
        #region MC Type "MILL_GENERIC_MILL"

        public bool CenterCut { get; set; }

        #endregion


        public override void GetDefaults()
        {
            base.GetDefaults();

            MaskNr = 2;

            CenterCut = true;
            Cutter = true;
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC");
            CLength = item.GetPropertyAsFloat("APMX");
            Length = item.GetPropertyAsFloat("OAL");
            // When OAL is set and equals LPR, the Z length becomes OAL minus LS. For example, OAL
            // 100, LPR 100 and LS 40 give 60. Otherwise LPR is used when it is positive, and LTA
            // when it is not.
            if(item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
            { ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS"); }
            else
            { ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA"); }
            KeyWord = item.GetProperty("DC");
            Sort = item.GetProperty("GRADE") + " / " + item.GetProperty("COATN");
            Teeth = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
        }
    }

    /// <summary>
    /// extended "Mask 1" for "Generic MC Type "MILL_30x_4_X70""
    /// </summary>
    class pt304_4_gr : ptGenericMill
    {
        /// <summary>
        /// Mask 1, item3.20.1 = mc parameter TD30401
        /// Length / shaft diameter (drilling tool)
        /// </summary>
        public float? NeckDia { get; set; }
        /// <summary>
        /// Mask 1, item3.20.3 = mc parameter TD30403
        /// Permissible shaft length
        /// </summary>
        public float? UseLength { get; set; }
        /// <summary>
        /// Mask 1, item3.30.6 = mc parameter TD30406
        /// Length for overlap
        /// </summary>
        public float DMConflict { get; set; }
        /// <summary>
        /// Mask 1, item3.30.7 = mc parameter TD30407
        /// Cutter Maximum DC cut at Z-axis offset
        /// </summary>
        public float ZConflict { get; set; }
        /// <summary>
        /// Mask 1, item3.30.5 = mc parameter TD30405
        /// Width / Diameter
        /// </summary>
        public float CWidth { get; set; }
        /// <summary>
        /// Mask 1, item3.30.6 = mc parameter TD30406
        /// Outer edge radius
        /// </summary>
        public float CRadius { get; set; }
        /// <summary>
        /// Mask 1, item3.30.7 = mc parameter TD30407
        /// Radius angle master
        /// Phi° i.e. Chapfer, Edge, Κ° (principal cutting edge angle), not the real angle = 90 - Phi°
        /// Phi = 0° KAPR = 0° bzw. 90°
        /// Phi = 45° KAPR = 45° bzw. 135°
        /// Phi = 75° KAPR = 75° bzw. 105°
        /// Phi = 90° KAPR = 90°
        /// </summary>
        public float CMainArc { get; set; }
        /// <summary>
        /// Mask 1, item3.30.61 = mc parameter TD30461
        /// Free angle (W)
        /// </summary>
        public float CFreeArc { get; set; }
        /// <summary>
        /// Mask 1, item3.30.1 = mc parameter TD30401
        /// Nose Diameter
        /// </summary>
        public float DMNose { get; set; }
        /// <summary>
        /// Mask 1, item3.30.3 = mc parameter TD30403
        /// Maximum diameter
        /// </summary>
        public float DMMax { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "304_4_GR";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            // 202 is the fixed sub-mask for this type. GetData does not change it.
            MasksSubNr = 202;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Replaces the APMX value that the base set with CW.
            CLength = item.GetPropertyAsFloat("CW");
            CWidth = item.GetPropertyAsFloat("DCN");
            CRadius = item.GetPropertyAsFloat("RE");
            CMainArc = item.GetPropertyAsFloat("KAPR");

            // DN is used when it is positive. Otherwise DCONMS is used.
            NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("DCONMS");
            UseLength = 0;

            DMConflict = 0;
            ZConflict = 0;
            // Runs after the base GetData, so OAL is used only when neither branch there produced
            // a non-zero length.
            if(ZInfluence == 0)
            { ZInfluence = item.GetPropertyAsFloat("OAL"); }
            CFreeArc = item.GetPropertyAsFloat("PRFA");
            DMNose = item.GetPropertyAsFloat("DC2");

            // TPN and TPX take precedence over TP when they are positive.
            DMMin = item.GetPropertyAsFloat("TPN") > 0 ? item.GetPropertyAsFloat("TPN") : item.GetPropertyAsFloat("TP");
            DMMax = item.GetPropertyAsFloat("TPX") > 0 ? item.GetPropertyAsFloat("TPX") : item.GetPropertyAsFloat("TP");
            KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("CW");
            CenterCut = item.GetProperty("IsCenterCutting") == "1" ? true : false;


        }


    }

    /// <summary>
    /// extended "Mask 1" for "Generic MC Type "MILL_30x_8_X18""
    /// </summary>
    class pt304_8 : ptGenericMill
    {
        /// <summary>
        /// Mask 1, item3.20.1 = mc parameter TD30401
        /// Length / shaft diameter (drilling tool)
        /// </summary>
        public float? NeckDia { get; set; }
        /// <summary>
        /// Mask 1, item3.20.3 = mc parameter TD30403
        /// Permissible shaft length
        /// </summary>
        public float? UseLength { get; set; }
        /// <summary>
        /// Mask 1, item3.30.6 = mc parameter TD30406
        /// Length for overlap
        /// </summary>
        public float DMConflict { get; set; }
        /// <summary>
        /// Mask 1, item3.30.7 = mc parameter TD30407
        /// Cutter Maximum DC cut at Z-axis offset
        /// </summary>
        public float ZConflict { get; set; }
        /// <summary>
        /// Mask 1, item3.30.6 = mc parameter TD30406
        /// Outer edge radius
        /// </summary>
        public float CRadius { get; set; }
        /// <summary>
        /// Mask 1, item3.30.4 = mc parameter TD30404
        /// Depth / Chamfer (length as length or angle)
        /// </summary>
        public float ZNose { get; set; }
        /// <summary>
        /// Mask 1, item3.30.5 = mc parameter TD30405
        /// Width / Diameter
        /// </summary>
        public float CWidth { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "304_8";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            // Default sub-mask 36. GetData switches it to 38 when a neck diameter DN is present.
            MasksSubNr = 36;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            if(item.GetPropertyAsFloat("DN") > 0)
            { MasksSubNr = 38; }

            CLength = item.GetPropertyAsFloat("CW");
            CWidth = item.GetPropertyAsFloat("DCN");
            NeckDia = 0;
            UseLength = 0;

            DMConflict = 0;
            ZConflict = 0;
            KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("CW");
            CenterCut = item.GetProperty("IsCenterCutting") == "1" ? true : false;

            // The neck-related fields are filled only for sub-mask 38, which is set above only
            // when DN is positive. Otherwise they keep the zero values set just before.
            if(MasksSubNr == 38)
            {
                CRadius = item.GetPropertyAsFloat("RE");
                NeckDia = item.GetPropertyAsFloat("DN");
                UseLength = item.GetPropertyAsFloat("LU");
                DMConflict = item.GetPropertyAsFloat("DHUB");
                ZConflict = item.GetPropertyAsFloat("LBX");
                ZNose = item.GetPropertyAsFloat("AZ");
            }
        }
    }

    /// <summary>
    /// extended "Mask 1" for "Generic MC Type "MILL_303_6m10""
    /// </summary>
    class pt303_6m10 : ptGenericMill
    {
        public override bool IsMatchingType(IToolItem item)
        {
            // Matches only when the shank diameter string-equals DC and none of RE, CHW or DN are
            // present. pt303_6m11 covers the case where DC differs, so the two do not overlap on
            // DC.
            return (item.ClassInfo.ISOType == "303_6" || item.ClassInfo.ISOType == "303_5") &&
                (item.GetProperty("DCON")==item.GetProperty("DC") || item.GetProperty("DCONMS") == item.GetProperty("DC")) &&
                string.IsNullOrEmpty(item.GetProperty("RE")) && string.IsNullOrEmpty(item.GetProperty("CHW")) && string.IsNullOrEmpty(item.GetProperty("DN"));
        }
        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 10;
        }
    }

    /// <summary>
    /// extended "Mask 1" for "Generic MC Type "MILL_303_6m11""
    /// </summary>
    class pt303_6m11 : ptGenericMill
    {
        /// <summary>
        /// Mask 1, item3.20.1 = mc parameter TD30401
        /// Length / shaft diameter (drilling tool)
        /// </summary>
        public float? NeckDia { get; set; }
        /// <summary>
        /// Mask 1, item3.20.3 = mc parameter TD30403
        /// Permissible shaft length
        /// </summary>
        public float? UseLength { get; set; }
        /// <summary>
        /// Mask 1, item3.30.6 = mc parameter TD30406
        /// Length for overlap
        /// </summary>
        public float DMConflict { get; set; }
        /// <summary>
        /// Mask 1, item3.30.7 = mc parameter TD30407
        /// Cutter Maximum DC cut at Z-axis offset
        /// </summary>
        public float ZConflict { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // Requires both DCON and DCONMS to differ from DC and no radius or chamfer. pt303_4_CH
            // claims items where CHW is present.
            return (item.ClassInfo.ISOType == "303_6" || item.ClassInfo.ISOType == "303_5" || item.ClassInfo.ISOType == "303_9") &&
                (item.GetProperty("DCON") != item.GetProperty("DC") && item.GetProperty("DCONMS") != item.GetProperty("DC")) &&
                item.GetPropertyAsFloat("RE") == 0 && item.GetPropertyAsFloat("CHW") == 0;
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MasksSubNr = 11;
        }
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Convert.ToInt16 returns 0 for null and throws for text that is not numeric.
            short masksub = Convert.ToInt16(item.GetAttributeValue("MasksSubNr"));
            // Sub-mask 27 is taken from the item only for type 303_9. Otherwise it stays at 11.
            if(item.ClassInfo.ISOType == "303_9" && masksub == 27)
            { MasksSubNr = 27; }

            NeckDia = item.GetPropertyAsFloat("DN");
            UseLength = item.GetPropertyAsFloat("LU");
            // DF replaces the larger of DCON and DCONMS when DF is positive.
            DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            if(item.GetPropertyAsFloat("DF") > 0)
            { DMConflict = item.GetPropertyAsFloat("DF"); }
            // A present LS gives OAL minus LS. For example, OAL 80 and LS 35 give 45. Otherwise
            // LBX is used.
            if(!string.IsNullOrEmpty(item.GetProperty("LS")))
            { ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS"); }
            else
            { ZConflict = item.GetPropertyAsFloat("LBX"); }
        }
    }

    /// <summary>
    /// extended "Mask 1" for "Generic MC Type "MILL_303_4_CH""
    /// </summary>
    class pt303_4_CH : ptGenericMill
    {
        /// <summary>
        /// Mask 1, item3.30.6 = mc parameter TD30406
        /// Outer edge angle 
        /// $TC_DP19000[1]          1.      80.      80.      93.                $
        /// $MC_MKH_1_DEF           2        0       93       82       30               8 
        /// </summary>
        public float? CMainArc { get; set; }
        /// <summary>
        /// Mask 1, item3.30.61 = mc parameter TD30461
        /// Free angle
        /// $TC_DP19000[1]          1.      80.      80.      93.                $
        /// $MC_MKH_1_DEF           2        0       93       82       30               8 
        /// </summary>
        public float? CFreeArc { get; set; }
        /// <summary>
        /// Mask 1, item3.30.1 = mc parameter TD30401
        /// Nose Diameter
        /// </summary>
        public float? DMNose { get; set; }
        /// <summary>
        /// Mask 1, item3.30.62 = mc parameter TD30462
        /// Z-axis offset for master diameter
        /// </summary>
        public float ZNose { get; set; }
        /// <summary>
        /// Mask 1, item3.20.1 = mc parameter TD30401
        /// Shaft diameter
        /// </summary>
        public float NeckDia { get; set; }
        /// <summary>
        /// Mask 1, item3.20.3 = mc parameter TD30403
        /// Permissible shaft length
        /// </summary>
        public float UseLength { get; set; }
        /// <summary>
        /// Mask 1, item3.30.2 = mc parameter TD30402
        /// Overlapping dimensions
        /// </summary>
        public float DMConflict { get; set; }
        /// <summary>
        /// Mask 1, item3.30.7 = mc parameter TD30407
        /// Cutter Maximum DC cut at Z-axis offset
        /// </summary>
        public float ZConflict { get; set; }
        /// <summary>
        /// Mask 1, item3.30.4 = mc parameter TD30404
        /// Insert width/Chamfer width
        /// If the length value is not specified the the value CW is used for this parameter.
        /// </summary>
        public float CWidth { get; set; }

        public override bool IsMatchingType(IToolItem item)
        {
            // Matches 303_5 or 303_6 items that carry a chamfer width, as well as the explicit
            // chamfer types.
            return ((item.ClassInfo.ISOType == "303_6" || item.ClassInfo.ISOType == "303_5") && !string.IsNullOrEmpty(item.GetProperty<string>("CHW", throwIfGetDataFails))) ||
                (item.ClassInfo.ISOType == "303_4_CH" || item.ClassInfo.MCType == "MILL_SEM_CHAMFER");
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 2;
            MasksSubNr = 20;
            Cutter = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // A KAPR of 0 or 90 selects sub-mask 256. An attribute value of 290 then overrides it,
            // so 290 wins when both apply.
            if(item.GetPropertyAsFloat("KAPR") == 0 || item.GetPropertyAsFloat("KAPR") == 90)
            { MasksSubNr = 256; }

            short masksNr = Convert.ToInt16(item.GetAttributeValue("MasksSubNr"));
            if(masksNr == 290)
            { MasksSubNr = 290; }


            DMC = item.GetFirstNonEmptyPropertyWithIndex<float>("DC", 1);
            CMainArc = item.GetPropertyAsFloat("KAPR");
            NeckDia = item.GetPropertyAsFloat("DN");
            UseLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("LN");
            DMConflict = item.GetPropertyAsFloat("DF") > 0 ? item.GetPropertyAsFloat("DF") : Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : (item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS"));
            // Without KCH, the angle becomes 90 plus half of PRFA. For example, a PRFA of 20 gives
            // 100.
            CFreeArc = item.GetPropertyAsFloat("KCH") > 0 ? item.GetPropertyAsFloat("KCH") : (90 + item.GetPropertyAsFloat("PRFA") / 2);
            // The trailing 0 means the result is 0 when DC_2 and DCX are both zero.
            DMNose = item.GetPropertyAsFloat("DC2") > 0 ? item.GetPropertyAsFloat("DC2") : new float[] { item.GetPropertyAsFloat("DC_2"), item.GetPropertyAsFloat("DCX"), 0 }.FirstNonZero();
            CWidth = item.GetPropertyAsFloat("DCN") > 0 ? item.GetPropertyAsFloat("DCN") : item.GetPropertyAsFloat("DC");
            // Uses the same precedence as DMNose: DC2, then DC_2, then DCX. The text is read
            // unformatted.
            KeyWord = item.GetPropertyAsFloat("DC2") > 0 ? item.GetProperty("DC2") : (item.GetPropertyAsFloat("DC_2") > 0 ? item.GetProperty("DC_2") : item.GetProperty("DCX"));

            CenterCut = item.GetProperty("IsCenterCutting") == "1" ? true : false;

            // For 290 and 256, the general values above are replaced with the chamfer form: width
            // CHW and angle KCH.
            if(MasksSubNr == 290)
            {
                CMainArc = 0;
                DMNose = 0;
                CWidth = 0;
                ZNose = item.GetPropertyAsFloat("CHW");
                CFreeArc = item.GetPropertyAsFloat("KCH");
                KeyWord = item.GetProperty("DC") + "-" + item.GetProperty("CHW") + "x" + item.GetProperty("KCH") + "°";
            }
            if(MasksSubNr == 256)
            {
                // Diameter is DCX minus 2·CHW·tan(KCH), rounded to 3 decimals. For example, DCX
                // 10, CHW 1 and KCH 45° give 8.
                DMC = (float)Math.Round(Convert.ToSingle(item.GetPropertyAsFloat("DCX") - (2 * item.GetPropertyAsFloat("CHW") * Math.Tan(item.GetPropertyAsFloat("KCH") * Math.PI / 180))), 3);
                // Without DCX, DC is used in the formula instead, and DC also becomes the nose
                // diameter.
                if(item.GetPropertyAsFloat("DCX") == 0)
                {
                    DMC = (float)Math.Round(Convert.ToSingle(item.GetPropertyAsFloat("DC") - (2 * item.GetPropertyAsFloat("CHW") * Math.Tan(item.GetPropertyAsFloat("KCH") * Math.PI / 180))), 3);
                    DMNose = item.GetPropertyAsFloat("DC");
                }
                CMainArc = 0;

                CWidth = 0;
                ZNose = item.GetPropertyAsFloat("CHW");
                CFreeArc = item.GetPropertyAsFloat("KCH");
                // LH is used only when neither LU nor LN gave a length.
                if(UseLength == 0)
                { UseLength = item.GetPropertyAsFloat("LH"); }
                KeyWord = item.GetProperty("DC") + "-" + item.GetProperty("CHW") + "x" + item.GetProperty("KCH") + "°";
            }
        }
    }

    /// <summary>
    /// extended "Mask 1" for "MC Type "MILL_GENERIC_INDEX""
    /// </summary>
    class ptGenericIndexMill : MCMillingBase
    {
        /// <summary>
        /// Mask 1, item3.10.1 = mc parameter TD30301
        /// Shaft diameter
        /// </summary>
        public float NeckDia { get; set; }
        /// <summary>
        /// Mask 1, item3.10.2 = mc parameter TD30302
        /// Permissible shaft length/drive depth/regrind limit
        /// </summary>
        public float UseLength { get; set; }
        /// <summary>
        /// Mask 1, item3.30.6 = mc parameter TD30406
        /// Length for overlap
        /// </summary>
        public float DMConflict { get; set; }
        /// <summary>
        /// Number of flutes
        /// </summary>
        public short Following { get; set; }
        /// <summary>
        /// Z-offset automatically tracked during tool processing
        /// </summary>
        public bool AdjZ { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        /// <summary>
        /// Type of geometry machining of the associated tool
        /// 0: with support by diameter
        /// 1: machining at the upper edge
        /// </summary>
        public string U1 { get; set; }


        public override bool IsMatchingType(IToolItem item)
        {
            // Matches only items whose ISOType is exactly "-".
            return item.ClassInfo.ISOType == "-";
        }

        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = 1;
            NameGiving = true;
        }

        public override void GetData(IToolItem item)
        {
            base.GetData(item);
            DMC = item.GetPropertyAsFloat("DC");
            NeckDia = item.GetPropertyAsFloat("BD");
            UseLength = item.GetPropertyAsFloat("LH");
            CLength = item.GetPropertyAsFloat("APMX");
            Length = item.GetPropertyAsFloat("OAL");
            ZInfluence = item.GetPropertyAsFloat("LPR");

            AdjZ = item.GetProperty("ADJBY") == "1" ? true : false;
            ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
            // The larger of the two shank diameters, since either may be missing and read as 0.
            DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));

            U1 = item.GetProperty("RMPX");
            KeyWord = item.GetProperty("DC");
            // NOF fills both Following and Teeth, with no ZEFP fallback here.
            Following = item.GetPropertyAsShort("NOF");
            Teeth = item.GetPropertyAsShort("NOF");
        }
    }
}
