/*
 * Maps tool items onto typed records for milling cutters and reamers. Each class claims an item in
 * IsMatchingType when either its ISO type code or its MC type string matches. GetDefaults sets the
 * mask numbers, and GetData copies the item's named properties into dimension fields, angles and a
 * keyword text. GetData starts with the base mapping, and in some classes it switches MasksSubNr
 * from the item's data; later branches then read MasksSubNr to decide which fields that variant
 * fills. Most values come from fallback chains: a property is taken when positive, otherwise
 * another property or a length computed as overall length minus another length.
 */
using System;
using System.Linq;


namespace ISOPartDataProvider
{
    /// <summary>
    /// DIN8272_12 / 2.10
    /// </summary>
    class pt303_12 : MCMillingBaseExt
    {
        //properties
        public float DMConflict { get; set; }
        public float DMNose { get; set; }
        public float CWidth { get; set; }
        public bool CenterCut { get; set; }

        //Corner Rad.
        public float CRadius { get; set; }



        /// <summary>
        /// Either test alone is enough: an item whose ISO type code differs is still claimed when
        /// its MC type string matches.
        /// </summary>
        public override bool IsMatchingType(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            return (item.ClassInfo.ISOType == "303_12" || item.ClassInfo.MCType == "MILL_SEM_CORNER");
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            // This is the default variant; GetData switches to the _2501_1 sub-mask when DN is
            // zero.
            MaskNr = (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272505_2;
            MasksSubNr = (short)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272505_2501;

            Cutter = true;
        }

        public override void GetData(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            // Runs the base mapping first, so the assignments below replace any value it gives
            // these fields.
            base.GetData(item);

            // Reads DN as a number, so a DN that is absent but reads as zero also selects _2501_1;
            // the final branch of this method tests that sub-mask and blanks the neck and conflict
            // fields.
            if (item.GetPropertyAsFloat("DN") == 0)
            {
                MasksSubNr = (short)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272505_2501_1;
            }
            DMC = item.GetPropertyAsFloat("DC"); //3a_13
            Length = item.GetPropertyAsFloat("OAL"); //3a_14
            CLength = item.GetPropertyAsFloat("APMX");

            // The profile radius is stored with its sign flipped, e.g. PRFRAD 2 gives CRadius -2.
            CRadius = (-1) * item.GetPropertyAsFloat("PRFRAD");

            // Takes DN when positive, else BD; UseLength on the next line follows the same pattern
            // with LU and LH.
            NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("BD"); //3a_15
            UseLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("LH"); //3a_16

                                                                                                                           //DMConflict _01    
            DMConflict = item.GetPropertyAsFloat("DF");

            // A DF of zero falls back to the larger of DCON and DCONMS, e.g. DCON 12 and DCONMS 16
            // give 16.
            if (DMConflict == 0)
            {
                DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            }

            // Reached only when DF, DCON and DCONMS are all zero or the max is zero, in which case
            // DMM is used as is.
            if (DMConflict == 0)
            {
                DMConflict = item.GetPropertyAsFloat("DMM");
            }

            // LBX when positive, otherwise overall length minus LS, e.g. OAL 100 and LS 35 give
            // 65; with LS zero this is OAL itself.
            ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS"); //3a_19


            // When LPR equals a non-zero OAL, the influence length is taken as OAL minus LS rather
            // than LPR, e.g. OAL 100, LPR 100, LS 35 give 65, while LPR 90 would be used directly.
            if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
            {
                ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS"); //3a_21
            }
            else
            {
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LF"); //3a_21
            }

            DMNose = item.GetPropertyAsFloat("DCX") > 0 ? item.GetPropertyAsFloat("DCX") : item.GetPropertyAsFloat("DC_2"); //3a_23
            CWidth = 0;
            // ZEFP when positive, otherwise NOF.
            Teeth = (short)(item.GetPropertyAsShort("ZEFP") > 0 ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF")); //3a_27


            // CWidth was zeroed just above, so CenterCut is true here unless the _2501_1 branch
            // below recomputes it.
            CenterCut = CWidth == 0; //3a_28

            // Built from the raw property text, so the numbers appear as stored in the item, e.g.
            // DC "10" and PRFRAD "2" give "10 / R2".
            KeyWord = item.GetProperty("DC") + " / R" + item.GetProperty("PRFRAD"); //3a_30


            // Must stay after the assignments above: for the _2501_1 variant it overwrites neck
            // diameter, use length and both conflict values with zero, and takes CWidth from DCN
            // or else DC, so CenterCut turns false whenever either is positive.
            if (MasksSubNr == (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272505_2501_1)
            {
                NeckDia = 0;
                UseLength = 0;
                DMConflict = 0;
                ZConflict = 0;
                CWidth = item.GetPropertyAsFloat("DCN") > 0 ? item.GetPropertyAsFloat("DCN") : item.GetPropertyAsFloat("DC");
                CenterCut = CWidth == 0;
            }

        }


    }



    /// <summary>
    /// DIN8272506_5 / 2.20
    /// </summary>
    class pt304_5 : MCMillingBaseExt
    {
        //properties
        public float DMConflict { get; set; }
        public float ZNose { get; set; }

        public float CWidth { get; set; }

        public bool CenterCut { get; set; }


        public override bool IsMatchingType(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            return (item.ClassInfo.ISOType == "304_5" || item.ClassInfo.MCType == "MILL_SOLID_PLAIN_MILL");
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            // Shares the DIN8272506 mask with the other solid mills in this file; the sub-mask
            // tells the shapes apart where one is set.
            MaskNr = (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272506;
            MasksSubNr = (short)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272506_35;

            Cutter = true;
        }

        public override void GetData(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC"); //3a_13

            // CW when positive, else CWN.
            CLength = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWN"); //3a_14

            NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("DHUB"); //3a_15

            // Length tries OAL, then LF, and the check below falls back to LTA when that gives
            // zero.
            Length = item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");

            if (Length == 0)
            {
                Length = item.GetPropertyAsFloat("LTA"); //3a_16
            }


            // ZInfluence tries LPR, then OAL, then LF when the first two give zero.
            ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL");

            if (ZInfluence == 0)
            {
                ZInfluence = item.GetPropertyAsFloat("LF"); //3a_21
            }



            // AZ is copied without a fallback, so a missing value leaves whatever the float read
            // returns.
            ZNose = item.GetPropertyAsFloat("AZ");
            CWidth = item.GetPropertyAsFloat("DCN"); //3a_23
            // Only the exact text "1" sets CenterCut; any other text, including null or empty,
            // leaves it false.
            CenterCut = item.GetProperty("IsCenterCutting") == "1";
            // Uses raw text, e.g. DC "63" and CW "10" give "63x10"; the keyword shows CW even when
            // CLength came from CWN.
            KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("CW"); //3a_30
        }

    }//ToolMilling_plainmill



    /// <summary>
    /// DIN 8272506_6 / 2.30
    /// </summary>
    class pt304_6 : MCMillingBaseExt
    {
        //properties
        public float DMConflict { get; set; }


        public override bool IsMatchingType(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            return (item.ClassInfo.ISOType == "304_6" || item.ClassInfo.MCType == "MILL_SOLID_SHELL_MILL");
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272506;
            // Sub-mask _37 distinguishes this shape from the _35 plain mill, which uses the same
            // mask.
            MasksSubNr = (short)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272506_37;
            Cutter = true;
        }

        public override void GetData(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC"); //3a_13
            CLength = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWN"); //3a_14
            NeckDia = item.GetPropertyAsFloat("DN") > 0 ? item.GetPropertyAsFloat("DN") : item.GetPropertyAsFloat("DHUB"); //3a_15
            // UseLength tries LU, then OAL, then LF when both give zero.
            UseLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("OAL"); //3a_16
            if (UseLength == 0)
            {
                UseLength = item.GetPropertyAsFloat("LF"); //3a_16
            }
            // DHUB also serves as the NeckDia fallback above, so a tool without DN gets equal neck
            // and conflict diameters.
            DMConflict = item.GetPropertyAsFloat("DHUB"); //3a_17


            // ZConflict tries LBX, then OAL, then LF, the same three-step pattern used for Length
            // and ZInfluence below.
            ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("OAL"); //3a_19
            if (ZConflict == 0)
            {
                ZConflict = item.GetPropertyAsFloat("LF");
            }
            Length = item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");

            if (Length == 0)
            {
                Length = item.GetPropertyAsFloat("LTA"); //3a_20
            }

            ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL");
            if (ZInfluence == 0)
            {
                ZInfluence = item.GetPropertyAsFloat("LF"); //3a_21
            }


            // Keyword pairs cutting diameter with overall length as raw text, e.g. "80x50".
            KeyWord = item.GetProperty("DC") + "x" + item.GetProperty("OAL"); //3a_30
        }


    }//ToolMilling_shellmill










    /// <summary>
    /// dovetail/2.60
    /// </summary>
    class pt303_8 : MCMillingBaseExt
    {
        //properties
        public float CMainArc { get; set; }
        public float CFreeArc { get; set; }
        public float CRadius { get; set; }
        public float DMNose { get; set; }
        public float DMConflict { get; set; }
        public float CWidth { get; set; }
        public bool CenterCut { get; set; }



        public override bool IsMatchingType(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            return (item.ClassInfo.ISOType == "303_8" || item.ClassInfo.MCType == "MILL_SEM_DOVETAIL");
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272503;
            // Default variant _19; GetData may switch it to _19_1 or _19_2 before reading angles.
            MasksSubNr = (short)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272503_19;

            Cutter = true;
        }

        public override void GetData(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            base.GetData(item);

            // A positive corner radius selects the _19_1 variant.
            if (item.GetPropertyAsFloat("RE") > 0)
            {
                MasksSubNr = (short)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272503_19_1;
            }

            // Checked after RE, so an empty LU wins: a tool with both a radius and no LU ends up
            // as _19_2. This tests the raw text, so an LU of "0" keeps the current sub-mask.
            if (string.IsNullOrEmpty(item.GetProperty("LU")))
            {
                MasksSubNr = (short)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272503_19_2;
            }


            // DC when positive, else DC_2.
            DMC = item.GetPropertyAsFloat("DC") > 0 ? item.GetPropertyAsFloat("DC") : item.GetPropertyAsFloat("DC_2"); //3a_13
            CLength = item.GetPropertyAsFloat("APMX"); //3a_14
            CRadius = item.GetPropertyAsFloat("RE");

            // KAPR is read only for the _19 and _19_2 variants; for _19_1 CMainArc is not assigned
            // here. The _19 test only matches if MasksSubNr still holds the default that
            // GetDefaults set.
            if (MasksSubNr == (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272503_19 || MasksSubNr == (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272503_19_2)
            {
                CMainArc = item.GetPropertyAsFloat("KAPR");
            }
            NeckDia = item.GetPropertyAsFloat("DN"); //3a_15
            UseLength = item.GetPropertyAsFloat("LU"); //3a_16
            DMConflict = item.GetPropertyAsFloat("DF"); //3a_17
            ZConflict = item.GetPropertyAsFloat("LBX"); //3a_19
            Length = item.GetPropertyAsFloat("OAL");



            // Same rule as the other classes: LPR equal to a non-zero OAL means OAL minus LS, e.g.
            // 100 and 30 give 70; otherwise LPR is used even when zero.
            if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
            {
                ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS"); //3a_21
            }
            else
            {
                ZInfluence = item.GetPropertyAsFloat("LPR"); //3a_21
            }

            if (MasksSubNr == (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272503_19_1)
            {
                // For _19_1 the free angle is KCH negated when KCH is positive, otherwise 90 minus
                // KAPR, e.g. KAPR 60 gives 30.
                CFreeArc = item.GetPropertyAsFloat("KCH") > 0 ? -item.GetPropertyAsFloat("KCH") : 90 - item.GetPropertyAsFloat("KAPR");
            }

            // Nose diameter and CWidth are read only for the non-_19_1 variants; DMNose takes DC_2
            // when positive, else DC_1.
            if (MasksSubNr == (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272503_19 || MasksSubNr == (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272503_19_2)
            {
                DMNose = item.GetPropertyAsFloat("DC_2") > 0 ? item.GetPropertyAsFloat("DC_2") : item.GetPropertyAsFloat("DC_1"); //3a_23
                CWidth = item.GetPropertyAsFloat("DCN"); //3a_43
            }

            CenterCut = item.GetProperty("IsCenterCutting") == "1";
        }


    }



    /// <summary>
    /// ball nosed slotting cutter/2.70
    /// </summary>
    class pt304_9 : MCMillingBaseExt
    {
        public float CRadius { get; set; }

        //Cone half angle
        public float CMainArc { get; set; }

        public float DMConflict { get; set; }

        //Stem Dia 
        public float DMNose { get; set; }

        //Cone half angle
        public float CFreeArc { get; set; }

        public bool CenterCut { get; set; }


        public override bool IsMatchingType(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            return (item.ClassInfo.ISOType == "304_9" || item.ClassInfo.MCType == "MILL_SOLID_POINT_SLOT");
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272506;
            MasksSubNr = (short)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272506_43;

            Cutter = true;
        }

        public override void GetData(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC"); //3a_13
            CLength = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWN"); //3a_14
            // CLength tries CW, then CWN, and LF when both give zero.
            if (CLength == 0)
            {
                CLength = item.GetPropertyAsFloat("LF");
            }

            // KAPR when positive, otherwise 90 minus half of PNA, e.g. PNA 90 gives 45.
            CMainArc = item.GetPropertyAsFloat("KAPR") > 0 ? item.GetPropertyAsFloat("KAPR") : 90 - item.GetPropertyAsFloat("PNA") / 2; //3a_22


            NeckDia = item.GetPropertyAsFloat("DN"); //3a_15
            UseLength = item.GetPropertyAsFloat("LU"); //3a_16
            DMConflict = item.GetPropertyAsFloat("DHUB"); //3a_17
            ZConflict = item.GetPropertyAsFloat("LBX"); //3a_19
            Length = item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") : item.GetPropertyAsFloat("LF");

            ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LF");

            // PRFA when positive, otherwise 90 plus half of PNA, e.g. PNA 90 gives 135.
            CFreeArc = item.GetPropertyAsFloat("PRFA") > 0 ? item.GetPropertyAsFloat("PRFA") : 90 + item.GetPropertyAsFloat("PNA") / 2; //3a_22
            DMNose = item.GetPropertyAsFloat("DC_2"); //3a_23

            CenterCut = item.GetProperty("IsCenterCutting") == "1";


            // The angle in the keyword uses whole-number values of the free and main angles; e.g.
            // PRFA 135 and KAPR 45 give 90.
            KeyWord = item.GetProperty("DC_2") + " / " + (Convert.ToInt16(CFreeArc) - 90 + Convert.ToInt16(CMainArc)).ToString() + "°"; //3a_30
        }


    }//ToolMilling_ballendmill_type2









    /// <summary>
    /// angular cutter/2.75
    /// </summary>
    class pt304_14 : MCMillingBaseExt
    {
        public float CRadius { get; set; }

        //Cone half angle
        public float CMainArc { get; set; }

        public float DMConflict { get; set; }

        //Stem Dia 
        public float DMNose { get; set; }


        public override bool IsMatchingType(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            return (item.ClassInfo.ISOType == "304_14" || item.ClassInfo.MCType == "MILL_SOLID_ANGULAR_MILL");
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272506;
            // Sub-mask _44 marks this shape within the shared DIN8272506 mask.
            MasksSubNr = (short)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272506_44;

            Cutter = true;
        }

        public override void GetData(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC"); //3a_13
            CLength = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWN"); //3a_14
            // PRFRAD is kept with its sign as read, unlike the corner cutter above, which negates
            // it.
            CRadius = item.GetPropertyAsFloat("PRFRAD");

            CMainArc = item.GetPropertyAsFloat("KAPR"); //3a_22


            NeckDia = item.GetPropertyAsFloat("DN"); //3a_15
            UseLength = item.GetPropertyAsFloat("LU"); //3a_16
            DMConflict = item.GetPropertyAsFloat("DHUB"); //3a_17
            ZConflict = item.GetPropertyAsFloat("LBX"); //3a_19
            Length = item.GetPropertyAsFloat("OAL"); //3a_20
            // LPR when positive, otherwise OAL; there is no OAL-equals-LPR special case here.
            ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL");
            DMNose = item.GetPropertyAsFloat("DC_2"); //3a_23

            // KAPR is read as a whole number and shifted by 90, e.g. DC "50" and KAPR 60 give "50
            // / -30".
            KeyWord = item.GetProperty("DC") + " / " + (item.GetPropertyAsShort("KAPR") - 90).ToString(); //3a_30
        }


    }




    /// <summary>
    /// concave hob cutter/2.80
    /// </summary>
    class pt304_11 : MCMillingBaseExt
    {


        public override bool IsMatchingType(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            return (item.ClassInfo.ISOType == "304_11" || item.ClassInfo.MCType == "MILL_SOLID_CONCAVE_PROFILE");
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            // Only MaskNr is set; MasksSubNr keeps whatever value base.GetDefaults left.
            MaskNr = (int)GalviDex.ISOPartDataProxy.Masks.MillingToolDIN8272506;

            Cutter = true;
        }

        public override void GetData(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            base.GetData(item);
            // Only DC is read here; all other fields keep what the base mapping gave them.
            DMC = item.GetPropertyAsFloat("DC"); //3a_13
        }


    }//ToolMilling_concaveprofile



    /// <summary>
    /// solid cylindrical reamer/3.20
    /// </summary>
    class ptReamer_Solid_Cylindrical_311_5 : ISOPartDataBase
    {

        /// <summary>
        /// These fields are declared directly because the class derives from ISOPartDataBase rather
        /// than the milling base.
        /// </summary>
        public bool Cutter { get; set; }
        public bool NameGiving { get; set; }
        public short WearPart { get; set; }

        public float DMC { get; set; }
        public float NeckDia { get; set; }
        public float UseLength { get; set; }
        public float CLength { get; set; }
        public float Length { get; set; }
        public float ZInfluence { get; set; }

        /// <summary>
        /// Filled by a trigonometric formula in GetData rather than read from a property.
        /// </summary>
        public float CWidth { get; set; }

        public float DMConflict { get; set; }

        public float CArc { get; set; }
        public float ZConflict { get; set; }

        public float ZNose { get; set; }
        public float CFreeArc { get; set; }


        public string KeyWord { get; set; }
        public short Teeth { get; set; }


        public override bool IsMatchingType(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            return (item.ClassInfo.ISOType == "311_5" || item.ClassInfo.MCType == "REAMER_SOLID_CYLINDRICAL");
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = (int)GalviDex.ISOPartDataProxy.Masks.Reamer;
            MasksSubNr = (short)GalviDex.ISOPartDataProxy.Masks.Reamer311_5;

            Cutter = true;
            NameGiving = true;
            WearPart = 0;
        }

        /// <summary>
        /// Unlike the milling classes, this mapping never changes the sub-mask.
        /// </summary>
        public override void GetData(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            base.GetData(item);

            DMC = item.GetPropertyAsFloat("DC"); //3a_13
            NeckDia = item.GetPropertyAsFloat("DN"); //3a_15
            UseLength = item.GetPropertyAsFloat("LU"); //3a_16
            // Cutting length comes from L, with no fallback.
            CLength = item.GetPropertyAsFloat("L"); //3a_14
            Length = item.GetPropertyAsFloat("OAL");


            if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
            {
                ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS"); //3a_21
            }
            else
            {
                // LPR when positive; otherwise OAL minus LS if OAL is positive, and LF only when
                // OAL is zero or less, e.g. LPR 0, OAL 120, LS 40 give 80.
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS") : item.GetPropertyAsFloat("LF"); //3a_21
            }

            // Diameter after the lead chamfer: DC minus twice PLGL times the tangent of PLGANG in
            // degrees, rounded to three decimals, e.g. DC 10, PLGL 0.5, PLGANG 45 give 10 - 1 =
            // 9.000.
            CWidth = (float)Math.Round(Convert.ToSingle(item.GetPropertyAsFloat("DC") - 2 * item.GetPropertyAsFloat("PLGL") * Math.Tan(item.GetPropertyAsFloat("PLGANG") * Math.PI / 180)), 3);
            // Takes the larger of DCON and DCONMS; DF is not consulted for this reamer.
            DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            // OAL minus LS only when LS is positive, else 0; a positive LBX then replaces either
            // result.
            ZConflict = item.GetPropertyAsFloat("LS") > 0 ? item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS") : 0;

            if (item.GetPropertyAsFloat("LBX") > 0)
            {
                ZConflict = item.GetPropertyAsFloat("LBX");
            }

            KeyWord = item.GetProperty("DC"); //3a_30

            Teeth = item.GetPropertyAsShort("NOF"); //3a_27
            // PLGANG is read as a whole number before doubling, e.g. 45 gives CArc 90, while
            // CFreeArc below keeps the float value.
            CArc = 2 * item.GetPropertyAsShort("PLGANG");
            ZNose = item.GetPropertyAsFloat("PLGL");
            CFreeArc = item.GetPropertyAsFloat("PLGANG");
        }

    }//ToolReamer_SolidCylindrical



    /// <summary>
    /// solid tapered reamer/3.30
    /// </summary>
    class ptReamer_311_6 : ISOPartDataBase
    {

        public bool Cutter { get; set; }
        public bool NameGiving { get; set; }
        public short WearPart { get; set; }

        public float DMC { get; set; }
        public float NeckDia { get; set; }
        public float UseLength { get; set; }
        public float CLength { get; set; }
        public float Length { get; set; }
        public float ZInfluence { get; set; }

        public float CWidth { get; set; }

        public float DMConflict { get; set; }

        public float CArc { get; set; }
        public float ZConflict { get; set; }

        public float ZNose { get; set; }
        public float CFreeArc { get; set; }
        public float DMMin { get; set; }

        public string KeyWord { get; set; }
        public short Teeth { get; set; }
        public bool AdjZ { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }

        public bool CenterCut { get; set; }



        public override bool IsMatchingType(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            return (item.ClassInfo.ISOType == "311_6" || item.ClassInfo.MCType == "REAMER_SOLID_TAPERED");
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = (int)GalviDex.ISOPartDataProxy.Masks.Reamer;
            // Sub-mask selects the tapered variant; it is not changed in GetData.
            MasksSubNr = (short)GalviDex.ISOPartDataProxy.Masks.Reamer311_6;

            Cutter = true;
            NameGiving = true;
            WearPart = 0;
        }

        public override void GetData(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            base.GetData(item);

            // DTAX when positive, otherwise DC widened along the taper by (L - LDC) times TG, e.g.
            // DC 10, L 100, LDC 20, TG 0.02 give 11.6.
            DMC = item.GetPropertyAsFloat("DTAX") > 0 ? item.GetPropertyAsFloat("DTAX") : item.GetPropertyAsFloat("DC") + (item.GetPropertyAsFloat("L") - item.GetPropertyAsFloat("LDC")) * item.GetPropertyAsFloat("TG");

            CLength = item.GetPropertyAsFloat("L"); //3a_14

            // 114.59156 is about 2 × 180 / π, so the fallback is twice atan(TG / 2) expressed in
            // degrees, e.g. TG 0.02 gives about 1.146.
            CArc = item.GetPropertyAsFloat("SIG") > 0 ? item.GetPropertyAsFloat("SIG") : (float)Math.Atan(item.GetPropertyAsFloat("TG") / 2) * 114.59156F;

            NeckDia = item.GetPropertyAsFloat("DN"); //3a_15
            UseLength = item.GetPropertyAsFloat("LU"); //3a_16
            // DF when positive, else the larger of DCON and DCONMS.
            DMConflict = item.GetPropertyAsFloat("DF") > 0 ? item.GetPropertyAsFloat("DF") : Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));
            // OAL minus LS when LS is positive, else 0; a positive LBX overrides this just below.
            ZConflict = item.GetPropertyAsFloat("LS") > 0 ? item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS") : 0;

            if (item.GetPropertyAsFloat("LBX") > 0)
            {
                ZConflict = item.GetPropertyAsFloat("LBX");
            }

            Length = item.GetPropertyAsFloat("OAL");


            if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
            {
                ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS"); //3a_21
            }
            else
            {
                // LPR when positive; otherwise OAL minus LS if OAL is positive, and LF only when
                // OAL is not.
                ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS") : item.GetPropertyAsFloat("LF"); //3a_21
            }

            // DTAN when positive, otherwise DC narrowed by LDC times TG, e.g. DC 10, LDC 20, TG
            // 0.02 give 9.6.
            CWidth = item.GetPropertyAsFloat("DTAN") > 0 ? item.GetPropertyAsFloat("DTAN") : item.GetPropertyAsFloat("DC") - item.GetPropertyAsFloat("LDC") * item.GetPropertyAsFloat("TG");
            // DMMin holds the LDC length itself, not a diameter computed from it.
            DMMin = item.GetPropertyAsFloat("LDC");

            // Only the exact text "1" turns adjustment on.
            AdjZ = item.GetProperty("ADJBY") == "1";

            // ADJRG_MIN when positive; otherwise OAL minus LSCXMS, but only when both are
            // positive, else 0, e.g. OAL 150 and LSCXMS 40 give 110.
            ZMin = item.GetPropertyAsFloat("ADJRG_MIN") > 0 ? item.GetPropertyAsFloat("ADJRG_MIN") : item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("LSCXMS") > 0 ? item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LSCXMS") : 0 : 0;

            // Same chain for the upper bound with ADJRG_MAX and LSCNMS, e.g. OAL 150 and LSCNMS 20
            // give 130.
            ZMax = item.GetPropertyAsFloat("ADJRG_MAX") > 0 ? item.GetPropertyAsFloat("ADJRG_MAX") : item.GetPropertyAsFloat("OAL") > 0 ? item.GetPropertyAsFloat("LSCNMS") > 0 ? item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LSCNMS") : 0 : 0;

            // Shows the taper as 1:n with n = 1 / TG, e.g. DC "10" and TG 0.02 give about "10 /
            // 1:50"; a zero TG divides by zero in float and prints an infinity text instead of
            // throwing.
            KeyWord = item.GetProperty("DC") + " / 1:" + (1 / item.GetPropertyAsFloat("TG")).ToString();

            Teeth = item.GetPropertyAsShort("NOF"); //3a_20
            // Only the exact text "1" sets CenterCut.
            CenterCut = item.GetProperty("IsCenterCutting") == "1";
        }



    }//ToolReamer_SolidTapered



    /// <summary>
    /// solid shell reamer/3.50
    /// </summary>
    class ptReamer_Solid_Shell_311_9 : ISOPartDataBase
    {
        /// <summary>
        /// The class declares only a cutter flag and a wear-part number and has no GetData
        /// override, so the base class does all item mapping.
        /// </summary>
        public bool Cutter { get; set; }
        public short WearPart { get; set; }




        public override bool IsMatchingType(GalviDex.ISOPartDataProxy.IToolItem item)
        {
            return (item.ClassInfo.ISOType == "311_9" || item.ClassInfo.MCType == "REAMER_SOLID_SHELL");
        }


        public override void GetDefaults()
        {
            base.GetDefaults();
            MaskNr = (int)GalviDex.ISOPartDataProxy.Masks.Reamer;
            MasksSubNr = (short)GalviDex.ISOPartDataProxy.Masks.Reamer311_5;

            Cutter = true;
            WearPart = 0;
        }



    }//ToolReamer_SolidShell
}
