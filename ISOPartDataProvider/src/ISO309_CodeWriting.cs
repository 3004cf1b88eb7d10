using System;
using System.Linq;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    #region THOLDER

    /// <summary>
    ///  Turning threading holder for external threading tools
    /// </summary>
    internal class ptTurn_Holder_External_Threading_309_6 : ptGenericTurningHolder
    {
        #region PROPERTIES
        public bool AdjZ { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        #endregion

        #region OVERRIDES
        /// <summary>
        /// Validate of IToolItem belongs to this class
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_6" || item.ClassInfo.MCType == "TURN_HOLDER_EXTERNAL_THREADING";
        }
        /// <summary>
        /// Set defaults
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 151;
            this.NameGiving = true;
        }
        /// <summary>
        /// Collect parameters to generate CODE string
        /// </summary>
        /// <param name="item"></param>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);


            // Masks SubNr
            this.MasksSubNr = (short)(item.GetProperty("HAND") == "L" ? 260 : 151);

            // Length
            this.Length = item.GetPropertyAsFloat("LF") > 0 ? item.GetPropertyAsFloat("LF") : item.GetPropertyAsFloat("OAL");

            // ZInfluence
            this.ZInfluence = item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR");

            // XInfluence
            this.XInfluence = item.GetProperty("HAND") == "L" ? (item.GetPropertyAsFloat("B") / 2) - item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF") - (item.GetPropertyAsFloat("B") / 2);

            // CFreeArc
            this.CFreeArc = item.GetPropertyAsFloat("KAPR");

            // ZNose
            this.ZNose = item.GetPropertyAsFloat("CDX") > 0 ? item.GetPropertyAsFloat("CDX") : item.GetPropertyAsFloat("PDY");

            // CArc
            this.CArc = item.GetPropertyAsFloat("EPSR");

            // DMNose
            this.DMNose = item.GetPropertyAsFloat("WF");

            // ADJ
            this.AdjZ = item.GetProperty("ADJBY") == "1";
            // The range limits are read whether or not ADJBY is "1", so they may hold values even
            // when AdjZ is false.
            this.ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            this.ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
        }
        #endregion
    }

    /// <summary>
    /// Turning grooving holder
    /// </summary>
    internal class ptTurn_Holder_Internal_Boring_Bar_Grooving_309_9 : ptGenericTurningHolder
    {

        #region PROPERTIES
        public float CWidth { get; set; }
        public float DMMin { get; set; }
        public bool AdjZ { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        #endregion

        #region OVERRIDES

        /// <summary>
        /// Validate of IToolItem belongs to this class
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_9" || item.ClassInfo.MCType == "TURN_HOLDER_INTERNAL_BORING_BAR_GROOVING";
        }
        /// <summary>
        /// Set defaults
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 144;
            this.NameGiving = true;
        }
        /// <summary>
        /// Collect parameters to generate CODE string
        /// </summary>
        /// <param name="item"></param>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Masks SubNr

            // ptTurning_embedded_toolholder_(-149-_6300087)  
            Int16 subnr = Convert.ToInt16(item.GetAttributeValue("MasksSubNr"));
            // A positive MasksSubNr attribute on the item overrides the template chosen in
            // GetDefaults, and MaskNr is taken from the same item. Zero or a negative value leaves
            // the defaults in place. The branches below depend on the final MasksSubNr, so this
            // must run before them.
            if (subnr > 0)
            {
                // MaskNr is only overwritten together with a positive sub number, so the two
                // always come from the same item.
                this.MaskNr = Convert.ToInt16(item.GetAttributeValue("MaskNr"));
                this.MasksSubNr = subnr;
            }

            // NeckDia
            this.NeckDia = item.GetPropertyAsFloat("DMM") > 0 ? item.GetPropertyAsFloat("DMM") : item.GetPropertyAsFloat("BDRED");

            // UseLength
            this.UseLength = item.GetPropertyAsFloat("LDRED") > 0 ? item.GetPropertyAsFloat("LDRED") : item.GetPropertyAsFloat("LH");

            // Length
            this.Length = item.GetPropertyAsFloat("OAL");

            // ArcInfluence
            this.ArcInfluence = item.GetPropertyAsShort("KAPR");

            // ZNose
            this.ZNose = item.GetPropertyAsFloat("CDX");

            // ADJ
            this.AdjZ = item.GetProperty("ADJBY") == "1";
            // The limits are stored regardless of AdjZ. Consumers should check AdjZ before using
            // them.
            this.ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            this.ZMax = item.GetPropertyAsFloat("ADJRG_MAX");

            // Internal boring bar grooving 
            if (this.MasksSubNr == 144 || this.MasksSubNr == 146)
            {
                // CMainArc
                this.CMainArc = item.GetPropertyAsFloat("KAPR") > 0 ? item.GetPropertyAsFloat("KAPR") : 90;

                // ZInfluence
                this.ZInfluence = item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR");

                // CWidth       // getted from designer plus  | "CW" | "CWX" :DATABASE FIELDS para DESIGNER PLUS
                this.CWidth = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWX");

                // DMMin        // getted from designer plus  | "DMIN" :DATABASE FIELDS para DESIGNER PLUS
                this.DMMin = item.GetPropertyAsFloat("DMIN");

                // XInfluence   
                // getted from designer plus | WIPER -->"EFFECTIVE_WIDTH", predefined "WF" : DATABASE FIELDS para DESIGNER PLUS
                this.XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0 ? (item.GetProperty("HAND") == "L" ? -item.GetPropertyAsFloat("EFFECTIVE_WIDTH") : item.GetPropertyAsFloat("EFFECTIVE_WIDTH")) : (item.GetProperty("HAND") == "L" ? -item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF"));

                // ArcInfluence
                // VERFICAMOS PRIMERO CON EL PARAMETRO QUE VIENE DESDE EL DESIGNER PLUS | WIPER --> "EFFECTIVE_ANGLE", predefined "90" : DATABASE FIELDS
                this.ArcInfluence = item.GetPropertyAsShort("EFFECTIVE_ANGLE") > 0 ? item.GetPropertyAsShort("EFFECTIVE_ANGLE") : (short)90;
                if (item.GetProperty("HAND") == "L")
                {
                    // Left-hand holders take the effective angle mirrored, so 90 becomes -90. The
                    // sign is applied after the default is picked, so a missing EFFECTIVE_ANGLE
                    // still flips to -90.
                    this.ArcInfluence = (short)-this.ArcInfluence;
                }
            }

            // Internal Boring Bar - Groove Turning 
            if (this.MasksSubNr == 283 || this.MasksSubNr == 284)
            {
                // ZInfluence
                this.ZInfluence = item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR");   //31.18

                // CFreeArc
                this.CFreeArc = item.GetPropertyAsFloat("FACE_ANGLE") > 0 ? item.GetPropertyAsFloat("FACE_ANGLE") : 90;

                // CWidth       // getted from designer plus  | "CW" | "CWX" :DATABASE FIELDS para DESIGNER PLUS
                this.CWidth = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWX");

                // DMMin        // getted from designer plus  | DAXN |wiper --> DMIN :DATABASE FIELDS para DESIGNER PLUS
                this.DMMin = item.GetPropertyAsFloat("DAXN") > 0 ? item.GetPropertyAsFloat("DAXN") : item.GetPropertyAsFloat("DMIN");

                // XInfluence
                // getted from designer plus | WIPER -->"EFFECTIVE_WIDTH", predefined "WF" : DATABASE FIELDS para DESIGNER PLUS
                this.XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0 ? (item.GetProperty("HAND") == "L" ? -item.GetPropertyAsFloat("EFFECTIVE_WIDTH") : item.GetPropertyAsFloat("EFFECTIVE_WIDTH")) : (item.GetProperty("HAND") == "L" ? -item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF"));
            }

            // Internal boring bar Free FaceTurning 
            if (this.MasksSubNr == 148 || this.MasksSubNr == 285)
            {
                // CMainArc
                this.CMainArc = item.GetPropertyAsFloat("KAPR") > 0 ? item.GetPropertyAsFloat("KAPR") : 90;

                // ZInfluence
                this.ZInfluence = item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR"); //31.18

                // CFreeArc
                this.CFreeArc = item.GetPropertyAsFloat("FACE_ANGLE") > 0 ? item.GetPropertyAsFloat("FACE_ANGLE") : 135;

                // CWidth       // getted from designer plus  | "CW" | "CWX" :DATABASE FIELDS para DESIGNER PLUS
                this.CWidth = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWX");

                // DMMin        // getted from designer plus  | DAXN |wiper --> DMIN :DATABASE FIELDS para DESIGNER PLUS
                this.DMMin = item.GetPropertyAsFloat("DAXN") > 0 ? item.GetPropertyAsFloat("DAXN") : item.GetPropertyAsFloat("DMIN");

                // XInfluence
                // getted from designer plus | WIPER -->"EFFECTIVE_WIDTH", predefined "WF" : DATABASE FIELDS para DESIGNER PLUS
                this.XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0 ? (item.GetProperty("HAND") == "L" ? -item.GetPropertyAsFloat("EFFECTIVE_WIDTH") : item.GetPropertyAsFloat("EFFECTIVE_WIDTH")) : (item.GetProperty("HAND") == "L" ? -item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF"));

                // ArcInfluence
                // only predefined "45" : DATABASE FIELDS
                this.ArcInfluence = item.GetPropertyAsShort("EFFECTIVE_ANGLE") > 0 ? item.GetPropertyAsShort("EFFECTIVE_ANGLE") : (short)45;
                if (item.GetProperty("HAND") == "L")
                {
                    // The mirror follows the 45 default or the catalogue angle alike, so a
                    // left-hand free face-turning bar with no EFFECTIVE_ANGLE gets -45.
                    this.ArcInfluence = (short)-this.ArcInfluence;
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// Turning thread  holder  BORING BAR THREADING
    /// </summary>
    internal class ptTurn_Holder_Internal_Boring_Bar_Threading_309_7 : ptGenericTurningHolder
    {
        #region PROPERTIES
        public float DMMin { get; set; }
        public bool AdjZ { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        #endregion

        #region OVERRIDES
        /// <summary>
        /// Validate of IToolItem belongs to this class
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_7" || item.ClassInfo.MCType == "TURN_HOLDER_INTERNAL_BORING_BAR_THREADING";
        }
        /// <summary>
        /// Set defaults
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();

            // 150 #Internal threading 
            this.MasksSubNr = 150/*Internal threading*/;
            this.NameGiving = true;
        }
        /// <summary>
        /// Collect parameters to generate CODE string
        /// </summary>
        /// <param name="item"></param>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Masks SubNr
            this.MasksSubNr = (short)(item.GetProperty("HAND") == "L" ? 287 /* Left hand Internal threading*/ : 150/*Internal threading*/);

            // CMainArc
            this.CMainArc = item.GetPropertyAsShort("KAPR");

            //CArc
            this.CArc = item.GetPropertyAsShort("EPSR");

            // Length
            this.Length = item.GetPropertyAsFloat("LF") > 0 ? item.GetPropertyAsFloat("LF") : item.GetPropertyAsFloat("OAL");

            // ZInfluence
            this.ZInfluence = item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR");

            // ZNose
            this.ZNose = item.GetPropertyAsFloat("CDX") > 0 ? item.GetPropertyAsFloat("CDX") : item.GetPropertyAsFloat("WF") - (Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS")) / 2) /*Ok*/;

            // ADJ
            this.AdjZ = item.GetProperty("ADJBY") == "1";
            this.ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            this.ZMax = item.GetPropertyAsFloat("ADJRG_MAX");
            this.DMMin = item.GetPropertyAsFloat("DMIN");

            // ArcInfluence
            this.ArcInfluence = item.GetPropertyAsShort("EFFECTIVE_ANGLE") > 0 ? item.GetPropertyAsShort("EFFECTIVE_ANGLE") : item.GetPropertyAsShort("KAPR") > 0 ? Convert.ToInt16(180 - item.GetPropertyAsShort("KAPR")) : (short)90;
            if (item.GetProperty("HAND") == "L")
            {
                // The sign flip comes after the fallback chain, so it mirrors whichever of
                // EFFECTIVE_ANGLE, 180 - KAPR or 90 was chosen. For example, KAPR 60 on a
                // left-hand bar gives -120.
                this.ArcInfluence = (short)-this.ArcInfluence;
            }
        }
        #endregion
    }

    /// <summary>
    /// System external threading holder
    /// </summary>
    internal class ptTurn_Holder_System_External_Threading_309_12 : ptGenericTurningHolder
    {
        #region OVERRIDES
        /// <summary>
        /// Validate of IToolItem belongs to this class
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_12" || item.ClassInfo.MCType == "TURN_HOLDER_SYSTEM_EXTERNAL_THREADING";
        }
        /// <summary>
        /// Set defaults
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 151;
        }
        /// <summary>
        /// Collect parameters to generate CODE string
        /// </summary>
        /// <param name="item"></param>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Length
            this.Length = item.GetPropertyAsFloat("OAL");

            // ZInfluence
            this.ZInfluence = item.GetPropertyAsFloat("LPR");

            // CFreeArc
            this.CFreeArc = item.GetPropertyAsFloat("KAPR");

            // ZNose
            this.ZNose = item.GetPropertyAsFloat("PDY");
        }
        #endregion
    }

    /// <summary>
    /// System external grooving holder
    /// </summary>
    internal class ptTurn_Holder_System_External_309_11 : ptGenericTurningHolder
    {
        #region PROPERTIES
        public float CRadius { get; set; }
        #endregion

        #region OVERRIDES
        /// <summary>
        /// Validate of IToolItem belongs to this class
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_11" || item.ClassInfo.MCType == "TURN_HOLDER_SYSTEM_EXTERNAL";
        }

        /// <summary>
        /// Set defaults
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 131/*Right hand external grooving system tool*/;
            this.NameGiving = true;
        }
        /// <summary>
        /// Collect parameters to generate CODE string
        /// </summary>
        /// <param name="item"></param>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Masks SubNr
            this.MasksSubNr = (short)(item.GetProperty("HAND") == "L" ? 195 /*Left hand external grooving system tool*/ : 131/*right hand*/);

            // CLength
            this.CLength = item.GetPropertyAsFloat("L");

            // CRadius
            this.CRadius = item.GetPropertyAsFloat("RE");

            // CMainArc
            this.CMainArc = item.GetPropertyAsFloat("KAPR");

            //CArc
            this.CArc = item.GetPropertyAsFloat("EPSR");

            // NeckDia
            this.NeckDia = item.GetPropertyAsFloat("BDRED") > 0 ? item.GetPropertyAsFloat("BDRED") : Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));

            // UseLength
            this.UseLength = item.GetPropertyAsFloat("LH") > 0 ? item.GetPropertyAsFloat("LH") : item.GetPropertyAsFloat("LF");

            // DMConflict
            this.DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));

            // ZConflict
            this.ZConflict = item.GetPropertyAsFloat("LDRED") > 0 ? item.GetPropertyAsFloat("LDRED") : item.GetPropertyAsFloat("LF");

            // Length
            this.Length = item.GetPropertyAsFloat("OAL");

            // CFreeArc
            this.CFreeArc = item.GetPropertyAsFloat("FACE_ANGLE") > 0 ? item.GetPropertyAsFloat("FACE_ANGLE") : 270 - this.CMainArc - this.CArc;

            // DMNose
            this.DMNose = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS")) / 2 + item.GetPropertyAsFloat("WF");
        }
        #endregion
    }

    /// <summary>
    /// System internal holder
    /// </summary>
    internal class ptTurn_Holder_System_Internal_309_13 : ptGenericTurningHolder
    {
        #region OVERRIDES
        /// <summary>
        /// Validate of IToolItem belongs to this class
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_13" || item.ClassInfo.MCType == "TURN_HOLDER_SYSTEM_INTERNAL";
        }

        /// <summary>
        /// Set defaults
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 197;
        }
        /// <summary>
        /// Collect parameters to generate CODE string
        /// </summary>
        /// <param name="item"></param>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // CLength
            this.CLength = item.GetPropertyAsFloat("L");

            // Length
            this.Length = item.GetPropertyAsFloat("OAL");

            // CFreeArc
            this.CFreeArc = item.GetPropertyAsFloat("KAPR");

            //CArc
            this.CArc = item.GetPropertyAsFloat("EPSR");

            // DMNose
            this.DMNose = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS")) / 2 + item.GetPropertyAsFloat("WF");
        }
        #endregion
    }

    /// <summary>
    /// System internal threading holder
    /// </summary>
    internal class ptTurn_Holder_System_Internal_Threading_309_14 : ptGenericTurningHolder
    {
        #region OVERRIDES
        /// <summary>
        /// Validate of IToolItem belongs to this class
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_14" || item.ClassInfo.MCType == "TURN_HOLDER_SYSTEM_INTERNAL_THREADING";
        }
        /// <summary>
        /// Set defaults
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 150;
        }
        /// <summary>
        /// Collect parameters to generate CODE string
        /// </summary>
        /// <param name="item"></param>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Length
            this.Length = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("PDX");

            // ZInfluence
            this.ZInfluence = item.GetPropertyAsFloat("LPR") - item.GetPropertyAsFloat("PDX");

            // ArcInfluence
            this.ArcInfluence = Convert.ToInt16(180 - item.GetPropertyAsShort("KAPR"));

            // ZNose
            this.ZNose = item.GetPropertyAsFloat("WF") - (Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS")) / 2)/*Ok*/;
        }
        #endregion
    }

    /// <summary>
    /// System OD grooving holder
    /// </summary>
    internal class ptTurn_Holder_Od_Grooving_Parting_309_8 : ptGenericTurningHolder
    {

        #region PROPERTIES
        public bool AdjZ { get; set; }
        public float ZMin { get; set; }
        public float ZMax { get; set; }
        public float DMMin { get; set; }
        public float DMMax { get; set; }
        public float CWidth { get; set; }
        #endregion

        #region OVERRIDES
        /// <summary>
        /// Validate of IToolItem belongs to this class
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_8" || item.ClassInfo.MCType == "TURN_HOLDER_OD_GROOVING_PARTING";
        }
        /// <summary>
        /// Set defaults
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 145;
            this.NameGiving = true;
        }
        /// <summary>
        /// Collect parameters to generate CODE string
        /// </summary>
        /// <param name="item"></param>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Masks SubNr

            // ptTurning_embedded_toolholder_(-149-_6300087)  
            Int16 subnr = Convert.ToInt16(item.GetAttributeValue("MasksSubNr"));
            // A positive MasksSubNr attribute replaces the default template 145 before the
            // template-specific branches below are tested. Zero keeps 145, which selects the OD
            // grooving branch.
            if (subnr > 0)
            {
                // MaskNr is read only when the sub number is overridden, which keeps the pair
                // consistent.
                this.MaskNr = Convert.ToInt16(item.GetAttributeValue("MaskNr"));
                this.MasksSubNr = subnr;
            }

            // NeckDia
            this.NeckDia = item.GetPropertyAsFloat("WF");

            // Length
            this.Length = item.GetPropertyAsFloat("LF");

            // XInfluence
            this.XInfluence = item.GetProperty("HAND") == "L" ? (item.GetPropertyAsFloat("B") / 2) - item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF") - (item.GetPropertyAsFloat("B") / 2);  // 10,54

            // CFreeArc
            this.CFreeArc = 180 - item.GetPropertyAsFloat("KAPR");

            // ZNose
            this.ZNose = item.GetPropertyAsFloat("CDX");

            // ADJ
            this.AdjZ = item.GetProperty("ADJBY") == "1";
            this.ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
            this.ZMax = item.GetPropertyAsFloat("ADJRG_MAX");

            // OD GROOVING 
            if (this.MasksSubNr == 145 || this.MasksSubNr == 147)
            {

                // MM WIPER CUTTING EXAMPLE
                // KAPR, CDX, DAXN, DAXX, LF, OAL, RE, SW, WF, EPSR, HAND, EHAND, ADJBY, ADJRG_MIN, ADJRG_MAX, CUT_TYPE, B, BDRED

                //POS1 X0.; POS3 Z0. ; POS5 WF= 6.2080 ; POS8 CUT_TYPE= 1 ; POS10 CDX= 4.7828 ; POS11 RE= .5000 ; POS13 SW= 3. ; POS14 B= 6. ; POS16 KAPR= 90.

                // MM WIPER FORM EXAMPLE
                // CUTDIA, WF, KAPR, CDX, DAXN, DAXX, ADJBY, ADJRG_MIN, ADJRG_MAX, OAL, LF, LTA, RE, EPSR, CW, HAND, EHAND, EFFECTIVE_WIDTH, CUT_TYPE, B

                //Z5.002 ; POS2 X25. ; POS4 Z10. ; POS5 WF= 6.4904 ; POS6 KAPR= 116. ; POS9 CDX= 6.4041 ; POS11 DAXN= 22. ; POS12 DAXX= 26. ; POS15 OAL= 38. ; POS16 LF= 17. ; POS17 LTA= 1. ; POS25 EFFECTIVE_WIDTH= 5. ; POS26 RE= .2906 ; POS27 EPSR= 4.9721 ; POS28 CW= 5.2004 ; POS30 CUT_TYPE= 6. ; POS31 B= 37.6247            

                // NeckDia
                this.NeckDia = item.GetPropertyAsFloat("BDRED") > 0 ? item.GetPropertyAsFloat("BDRED") : item.GetPropertyAsFloat("B");  // 9.30  6

                // Length
                this.Length = item.GetPropertyAsFloat("OAL");    // 38.0

                // CFreeArc
                // 29.12.2020  -> switched order of FACE_ANGLE and 90
                this.CFreeArc = item.GetPropertyAsFloat("FACE_ANGLE") > 0 ? item.GetPropertyAsFloat("FACE_ANGLE") : 90; // 110.00 90 == FACE_ANGLE, 90 (INSERTANGLE) o KAPR

                // DMNose
                this.DMNose = item.GetPropertyAsFloat("WF");

                // DMMin
                this.DMMin = item.GetPropertyAsFloat("DAXN") > 0 ? item.GetPropertyAsFloat("DAXN") : item.GetPropertyAsFloat("DMIN");  // 28.

                // DMMax
                this.DMMax = item.GetPropertyAsFloat("DAXX");  // 30.

                // XInfluence
                if (item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0)
                {
                    this.XInfluence = item.GetProperty("HAND") == "L" ? -item.GetPropertyAsFloat("EFFECTIVE_WIDTH") : item.GetPropertyAsFloat("EFFECTIVE_WIDTH");  // 10,54
                }

                // ZInfluence
                this.ZInfluence = item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR");

                // CWidth
                this.CWidth = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWX");

            }

            // OD FORM TURN
            if (this.MasksSubNr == 152 || this.MasksSubNr == 288)
            {

                //Z3.0009 ; POS3X22.;POS5Z10.;POS6YM1.;POS7SAM0.;POS8SBM0.;POS11YP7.;POS13XN-3.;POS18XP5.;POS25EFFECTIVE_WIDTH3.;POS26CUTDIA8.;POS27DAXX10.;POS29CUT_TYPE5.;POS31SW5.;POS32RE.25;POS33EPSR5.;POS34CW5.25;POS36B7.;POS39L14.;POS46OAL38.783

                // CLength
                this.CLength = item.GetPropertyAsFloat("L");          // 7.999

                // Length
                this.Length = item.GetPropertyAsFloat("OAL");          // 38.783

                // NeckDia
                this.NeckDia = 0;     // ND 0,0 ya viene igual

                // CFreeArc
                this.CFreeArc = 0;   // CANG 0,0 YA VIENE

                // ZInfluence
                this.ZInfluence = item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR"); // 3,000    

                // temporal at this momento
                if (this.ZInfluence == 0)
                {
                    this.ZInfluence = item.GetPropertyAsFloat("OHN");  // 3,000 // 14 
                }

                // ZNose
                if (this.ZNose == 0)
                {
                    this.ZNose = item.GetPropertyAsFloat("CUTDIA") / 2;     // 4 
                }

                // CWidth
                this.CWidth = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWX");  // 5,25000

                // DMMin
                this.DMMin = item.GetPropertyAsFloat("DAXN") > 0 ? item.GetPropertyAsFloat("DAXN") : item.GetPropertyAsFloat("DMIN");  // 10         

                // DMMax
                this.DMMax = item.GetPropertyAsFloat("DAXX") > 0 ? item.GetPropertyAsFloat("DAXX") : item.GetPropertyAsFloat("CUTDIA");  // 10,000            

                // XInfluence
                if (item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0)
                {
                    this.XInfluence = item.GetProperty("HAND") == "L" ? -item.GetPropertyAsFloat("EFFECTIVE_WIDTH") : item.GetPropertyAsFloat("EFFECTIVE_WIDTH");  // 3,000
                }
                else
                {
                    this.XInfluence = item.GetProperty("HAND") == "L" ? -item.GetPropertyAsFloat("WF") : item.GetPropertyAsFloat("WF");  // 3,000
                }

            }


            // OD GROOVING
            if (this.MasksSubNr == 232)
            {

                // Z.554003144 ; POS1 X24.3; POS3 Z2.9283; POS4 YM1.; POS5 SAM1.; POS6 SBM2.; POS9 YP5.;;;POS16 XN-2.; POS21 XP5.; POS25 CUTDIA6.4042; POS 25 EFFECTIVE_WIDTH 3.5;POS31 CUT_TYPE 5.; POS33 B 6.5; POS38 L 11.7; POS41 WB 4.; POS 44 OAL 35.5

                // CLength
                this.CLength = item.GetPropertyAsFloat("L");    // 11.7
                // NeckDia
                this.NeckDia = item.GetPropertyAsFloat("WB");
                // CFreeArc
                this.CFreeArc = 0;
                // Length       
                this.Length = item.GetPropertyAsFloat("OAL");    // 35.5    
                // ZInfluence           
                this.ZInfluence = item.GetPropertyAsFloat("LTA") > 0 ? item.GetPropertyAsFloat("LTA") : item.GetPropertyAsFloat("LPR"); // 2.9283         
                // ZNose
                if (this.ZNose == 0)
                {
                    this.ZNose = item.GetPropertyAsFloat("CUTDIA") / 2;     // 4
                }
                // CWidth  -->X 
                this.CWidth = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWX");  // 5,2 60000
                // DMMin
                this.DMMin = item.GetPropertyAsFloat("DAXN") > 0 ? item.GetPropertyAsFloat("DAXN") : item.GetPropertyAsFloat("DMIN");  // 27       
                // DMMax
                this.DMMax = item.GetPropertyAsFloat("DAXX") > 0 ? item.GetPropertyAsFloat("DAXX") : item.GetPropertyAsFloat("CUTDIA");  // 27          
                // XInfluence
                if (item.GetPropertyAsFloat("EFFECTIVE_WIDTH") > 0)
                {
                    this.XInfluence = item.GetPropertyAsFloat("EFFECTIVE_WIDTH");  // 3,5 00000;
                }
                else
                {
                    this.XInfluence = item.GetPropertyAsFloat("WF");  // 3,000             
                }
            }
        }
        #endregion
    }

    /// <summary>
    /// System OD grooving holder
    /// </summary>
    internal class ptTurn_Holder_System_Od_Grooving_Parting_309_15 : ptGenericTurningHolder
    {

        #region PROPERTIES
        public float CWidth { get; set; }
        public float DMMin { get; set; }
        public float DMMax { get; set; }
        #endregion

        #region OVERRIDES
        /// <summary>
        /// Validate of IToolItem belongs to this class
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_15" || item.ClassInfo.MCType == "TURN_HOLDER_SYSTEM_OD_GROOVING_PARTING";
        }
        /// <summary>
        /// Set defaults
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 149/*ptTurning_QuickConvert149*/;
            this.NameGiving = true;
        }
        /// <summary>
        /// Collect parameters to generate CODE string
        /// </summary>
        /// <param name="item"></param>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // Masks SubNr
            this.MasksSubNr = (short)(item.GetProperty("HAND") == "L" ? 286 /*ptTurning_QuickConvert286*/ : 149/*ptTurning_QuickConvert149*/);

            // NeckDia
            this.NeckDia = item.GetPropertyAsFloat("BDRED");

            // DMConflict
            this.DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"), item.GetPropertyAsFloat("DCONMS"));

            // ZConflict
            this.ZConflict = item.GetPropertyAsFloat("LDRED");

            // Length
            this.Length = item.GetPropertyAsFloat("OAL");

            // ZNose
            this.ZNose = item.GetPropertyAsFloat("CDX");

            // CFreeArc
            this.CFreeArc = item.GetPropertyAsFloat("FACE_ANGLE");

            // Width
            this.CWidth = item.GetPropertyAsFloat("CW") > 0 ? item.GetPropertyAsFloat("CW") : item.GetPropertyAsFloat("CWX");

            // DMMin
            this.DMMin = item.GetPropertyAsFloat("DAXN") > 0 ? item.GetPropertyAsFloat("DAXN") : item.GetPropertyAsFloat("DMIN");

            // DMMax
            this.DMMax = item.GetPropertyAsFloat("DAXX") > 0 ? item.GetPropertyAsFloat("DAXX") : item.GetPropertyAsFloat("CUTDIA");
        }
        #endregion
    }

    /// <summary>
    /// System id grooving  holder
    /// </summary>
    internal class ptTurn_Holder_System_Id_Grooving_309_16 : ptGenericTurningHolder
    {

        #region OVERRIDES
        /// <summary>
        /// Validate of IToolItem belongs to this class
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_16" || item.ClassInfo.MCType == "TURN_HOLDER_SYSTEM_ID_GROOVING";
        }
        /// <summary>
        /// Set defaults
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();
            // No hand-dependent template is chosen in GetData, so this default stays for both
            // hands.
            this.MasksSubNr = 144/*ptTurning_QuickConvert144*/;
        }
        /// <summary>
        /// Collect parameters to generate CODE string
        /// </summary>
        /// <param name="item"></param>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            // NeckDia
            this.NeckDia = item.GetPropertyAsFloat("BDRED");

            // Length
            this.Length = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LPR") + item.GetPropertyAsFloat("LF");

            // ArcInfluence
            this.ArcInfluence = Convert.ToInt16(180 - item.GetPropertyAsShort("KAPR"));

            // ZNose
            this.ZNose = item.GetPropertyAsFloat("CDX");
        }
        #endregion
    }

    /// <summary>
    /// Axial grooving Folders
    /// </summary>
    internal class ptTurn_Holder_Axial_Grooving_309_82 : ptGenericTurningHolder
    {
        #region OVERRIDES
        /// <summary>
        /// Validate of IToolItem belongs to this class
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsMatchingType(IToolItem item)
        {
            // The class code here is "309_8.2", while the class name uses 309_82.
            return item.ClassInfo.ISOType == "309_8.2" || item.ClassInfo.MCType == "TURN_HOLDER_AXIAL_GROOVING";
        }
        /// <summary>
        /// Set defaults
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();

            this.MasksSubNr = 145/*ptTurning_QuickConvert145*/;
        }
        /// <summary>
        /// Collect parameters to generate CODE string
        /// </summary>
        /// <param name="item"></param>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            //06753264_1507 ; OD 2 Axial Grooving 45-4 tool holder 1507;OD 2 Axial Grooving 45-4 tool holder 1507;;;;;;;;;;;;;;;;;;REV;;;;;;;;;;16;30-10 SE;; N;2 ;;;;;;;;;;;;;_3294360; POS1 X0.; POS3 Z0.; POS5 WF= 2.0000; POS8 B= 30.0000; POS9 CDX= 9.5860; POS10 LF= 5.0000; POS12 KAPR= 90.0000 

            // NeckDia
            this.NeckDia = item.GetPropertyAsFloat("B");

            // Length
            this.Length = item.GetPropertyAsFloat("LF");

            // CFreeArc
            this.CFreeArc = 180 - item.GetPropertyAsFloat("KAPR");

            // ZNose
            this.ZNose = item.GetPropertyAsFloat("CDX");
        }
        #endregion
    }

    /// <summary>
    /// System neutral OD holder
    /// </summary>
    internal class ptTurn_Holder_System_Neutral_Od_309_18 : ptGenericTurningHolder
    {
        #region OVERRIDES
        /// <summary>
        /// Validate of IToolItem belongs to this class
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public override bool IsMatchingType(IToolItem item)
        {
            return item.ClassInfo.ISOType == "309_18" || item.ClassInfo.MCType == "TURN_HOLDER_SYSTEM_NEUTRAL_OD";
        }
        /// <summary>
        /// Set defaults
        /// </summary>
        public override void GetDefaults()
        {
            base.GetDefaults();
            // This holder keeps template 140 for every item, because GetData does not change it.
            this.MasksSubNr = 140;
        }
        /// <summary>
        /// Collect parameters to generate CODE string
        /// </summary>
        /// <param name="item"></param>
        public override void GetData(IToolItem item)
        {
            base.GetData(item);

            //Z1.554004096; POS1 X35.0511; POS3 Z6.1045; POS4 YM1.; POS5 SAM0.; POS6 SBM2.; POS9 YP11.; POS 15 BDRED 16.; POS17 LDRED 42.8; POS23 YN-2.; POS29 XP9.; POS 34 L 42.8; POS38 OAL 56.5; POS40 EPSR 15.; POS41 LH 37.8; POS42 LF 12.8. 

            // NeckDia
            this.NeckDia = item.GetPropertyAsFloat("BDRED");

            // UseLength
            this.UseLength = item.GetPropertyAsFloat("LDRED");

            // CLength
            this.CLength = item.GetPropertyAsFloat("L");

            // Length
            this.Length = item.GetPropertyAsFloat("OAL");

            //CArc
            this.CArc = item.GetPropertyAsFloat("EPSR");
        }
        #endregion
    }
    #endregion

}
