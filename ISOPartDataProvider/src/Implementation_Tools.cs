using System;
using System.Linq;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
  internal class pt307_16 : ptGenericInsertMill
  {
    /// <summary>
    /// the effective cutting edge radius at the front of the tool
    /// </summary>
    public Single CRadius { get; set; }

    /// <summary>
    /// effective free arc at this specific radius
    /// </summary>
    public Single CFreeArc { get; set; }

    /// <summary>
    /// the minimum nose diameter at the tool seating surface
    /// </summary>
    public Single DMNose { get; set; }

    /// <summary>
    /// enables or disables the adjustment to machine zero. Adjustable insert of face mill in general mills type a1_a_u
    /// </summary>
    public Boolean AdjZ { get; set; }

    /// <summary>
    /// the minimum allowed machine zero
    /// </summary>
    public Single ZMin { get; set; }

    /// <summary>
    /// the maximum allowed machine zero
    /// </summary>
    public Single ZMax { get; set; }


    #region Implementation of PT307_16

    public override Boolean IsMatchingType(IToolItem item)
    {
      // The ISO class code or the MC type alone is enough to match.
      return item.ClassInfo.ISOType == "307_16" ||
             item.ClassInfo.MCType == "MILL_INDEX_ANGULAR_BALL_NOSE";
    }
    

    public override void GetDefaults()
    {
      base.GetDefaults();

      this.MaskNr = 1;
      this.MasksSubNr = 8;
    }
    public override void GetData(IToolItem item)
    {
      base.GetData(item);

      this.CWidth = 0;
      // PRFRAD is used when positive, otherwise the corner radius RE.
      this.CRadius = item.GetPropertyAsFloat("PRFRAD") > 0 ? item.GetPropertyAsFloat("PRFRAD") : item.GetPropertyAsFloat("RE");

      // conflic diameter of major cutting position
      this.DMConflict = item.GetPropertyAsFloat("DF");
      // DF, then the larger of DCON and DCONMS, then DMM. Each fallback is used only while the
      // value is still exactly 0.
      if (this.DMConflict == 0)
      {
        this.DMConflict = Math.Max(item.GetPropertyAsFloat("DCON"),
                                   item.GetPropertyAsFloat("DCONMS"));
      }
      if (this.DMConflict == 0)
      {
        this.DMConflict = item.GetPropertyAsFloat("DMM");
      }

      this.UseLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("LH");

      if (item.GetPropertyAsFloat("DN") > 0)
      {
        this.NeckDia = item.GetPropertyAsFloat("DN");
      }
      else
      {
        // Without DN or BD, the neck is taken as 90 % of the cutting diameter, e.g. DC 20 gives
        // 18.
        this.NeckDia = item.GetPropertyAsFloat("BD") > 0 ? item.GetPropertyAsFloat("BD") : Convert.ToSingle(0.9  *item.GetPropertyAsFloat("DC"));
      }

      // When OAL equals LPR, LPR is treated as overall length, so the Z offset becomes the length
      // beyond the shank (OAL - LS). The OAL != 0 guard stops two missing values from matching.
      if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
      {
        this.ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
      }
      else
      {
        this.ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") : item.GetPropertyAsFloat("LTA");
      }

      // The fallback is the complement of KAPR, e.g. KAPR 30 gives 60.
      this.CFreeArc = item.GetPropertyAsFloat("PRFA") > 0 ? item.GetPropertyAsFloat("PRFA") : (90 - item.GetPropertyAsFloat("KAPR"));
      this.DMNose = item.GetPropertyAsFloat("DC2");
      this.ZConflict = item.GetPropertyAsFloat("LBX");
      if (this.ZConflict == 0)
      {
        // With neither LBX nor OAL/LS, ZConflict becomes 0, or negative if only LS is set.
        this.ZConflict = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
      }

      this.AdjZ = item.GetProperty("ADJBY") == "1";
      this.ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
      this.ZMax = item.GetPropertyAsFloat("ADJRG_MAX");

      // NOF wins whenever its text is present, even if it reads as zero. ZEFP is used only when
      // NOF is absent or empty.
      this.Teeth = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
      // CICT, when positive, overrides the tooth count for Following only.
      if (item.GetPropertyAsShort("CICT") > 0)
      {
        this.Following = item.GetPropertyAsShort("CICT");
      }
      else
      {
        this.Following = string.IsNullOrEmpty(item.GetProperty("NOF")) ? item.GetPropertyAsShort("ZEFP") : item.GetPropertyAsShort("NOF");
      }
      this.CenterCut = item.GetProperty("IsCenterCutting") == "1";
    }
    #endregion
  }
  
  internal class pt308_8 : ptGenericInsertMill
  {
    #region Implementation of IProductTool

    public override Boolean IsMatchingType(IToolItem item)
    {
      return item.ClassInfo.ISOType == "308_8";
    }
    #endregion


    #region Implementation of PT308_8

    public override void GetDefaults()
    {
      base.GetDefaults();

      this.MasksSubNr = 31;
    }

    #endregion
  }

  internal class pt307_4_GR : ptGenericInsertMill
  {
    #region Implementation of PT307_4_GR

    public override Boolean IsMatchingType(IToolItem item)
    {
      return item.ClassInfo.ISOType == "307_4_GR";
    }
    public override void GetDefaults()
    {
      base.GetDefaults();

      this.MaskNr = 1;
    }
    #endregion
  }
  
  internal class pt307_4_CH : ptGenericInsertMill
  {
    /// <summary>
    /// the effective main cutting angle
    /// </summary>
    public Single CMainArc { get; set; }

    /// <summary>
    /// the effective free arc
    /// </summary>
    public Single CFreeArc { get; set; }

    /// <summary>
    /// the minimum nose diameter at the tool seating surface
    /// </summary>
    public Single DMNose { get; set; }

    /// <summary>
    /// enables or disables the adjustment to machine zero. Adjustable insert of face mill in general mills type a1_a_u
    /// </summary>
    public Boolean AdjZ { get; set; }

    /// <summary>
    /// the minimum allowed machine zero
    /// </summary>
    public Single ZMin { get; set; }

    /// <summary>
    /// the maximum allowed machine zero
    /// </summary>
    public Single ZMax { get; set; }


    #region Implementation of PT307_4_CH

    public override Boolean IsMatchingType(IToolItem item)
    {
      return item.ClassInfo.ISOType == "307_4_CH" ||
             item.ClassInfo.MCType == "MILL_INDEX_CHAMFER";
    }
    public override void GetDefaults()
    {
      base.GetDefaults();

      this.MaskNr = 1;
      this.MasksSubNr = 2;
    }
    public override void GetData(IToolItem item)
    {
      base.GetData(item);

      this.CMainArc = item.GetPropertyAsFloat("KAPR");

      if (item.GetPropertyAsFloat("DN") > 0)
      {
        this.NeckDia = item.GetPropertyAsFloat("DN");
      }

      this.UseLength = item.GetPropertyAsFloat("LU") > 0 ? item.GetPropertyAsFloat("LU") : item.GetPropertyAsFloat("LH");

      // conflic diameter of major cutting position
      this.DMConflict = item.GetPropertyAsFloat("DF") > 0 ? item.GetPropertyAsFloat("DF") :
                        item.GetPropertyAsFloat("DHUB") > 0 ? item.GetPropertyAsFloat("DHUB") : 
                        item.GetPropertyAsFloat("DCONMS");
      this.ZConflict = item.GetPropertyAsFloat("LBX") > 0 ? item.GetPropertyAsFloat("LBX") : item.GetPropertyAsFloat("LH");

      // overall lenght
      this.Length = item.GetPropertyAsFloat("OAL");

      // This block is skipped for Tooltracer data, so CLength keeps whatever the base class set.
      if (item.GetProperty("dataSource") != "Tooltracer")
      {
        // chamfer depth
        // Tooltracer calculates length of chamfer automatically; adding DCX - DC to max cutting length causes deviation 
        this.CLength = (float)Math.Round(Math.Tan(item.GetPropertyAsFloat("KAPR") / 180 * Math.PI) * (item.GetPropertyAsFloat("DCX") - item.GetPropertyAsFloat("DC")) / 2, 3);
        if (item.GetPropertyAsFloat("APMX") > this.CLength)
        {
          this.CLength = item.GetPropertyAsFloat("APMX");
        }
      }

      // offset in Z
      if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
      {
        this.ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
      }
      else
      {
        this.ZInfluence = item.GetPropertyAsFloat("LPR") > 0 ? item.GetPropertyAsFloat("LPR") :
                          item.GetPropertyAsFloat("LTA");
      }

      this.ZNose = item.GetPropertyAsFloat("AZ");

      // the effective free arc
      this.CFreeArc = item.GetPropertyAsFloat("PRFA") > 0 ? item.GetPropertyAsFloat("PRFA") : (180 - item.GetPropertyAsFloat("KAPR"));

      // the minimum nose diameter at the tool seating surface
      this.DMNose = item.GetPropertyAsFloat("DC2") > 0 ? item.GetPropertyAsFloat("DC2") : item.GetPropertyAsFloat("DC_2");
      // DC2, then DC_2, then DCX, each used only while the value is still 0.
      if (this.DMNose == 0)
      {
        this.DMNose = item.GetPropertyAsFloat("DCX");
      }

      this.AdjZ = item.GetProperty("ADJBY") == "1";
      this.ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
      this.ZMax = item.GetPropertyAsFloat("ADJRG_MAX");

      // chamfer width
      this.CWidth = item.GetPropertyAsFloat("DCN") > 0 ? item.GetPropertyAsFloat("DCN") : item.GetPropertyAsFloat("DC");

      // number of effectice teeth
      if (item.GetPropertyAsShort("ZEFP") > 0)
      {
        this.Teeth = item.GetPropertyAsShort("ZEFP");
      }
    }
    #endregion
  }

  internal class pt307_13 : ptGenericInsertMill
  {
    #region Implementation of PT307_13

    public override Boolean IsMatchingType(IToolItem item)
    {
      return item.ClassInfo.ISOType == "307_13";
    }
    public override void GetDefaults()
    {
      base.GetDefaults();

      this.MaskNr = 1;
      this.MasksSubNr = 5;
    }
    public override void GetData(IToolItem item)
    {
      base.GetData(item);
    }
    #endregion
  }


  internal class pt307_7 : ptGenericInsertMill
  {
    /// <summary>
    /// the effective main cutting angle
    /// </summary>
    public Single CMainArc { get; set; }

    /// <summary>
    /// the minimum nose diameter at the tool seating surface
    /// </summary>
    public Single DMNose { get; set; }

    /// <summary>
    /// enables or disables the adjustment to machine zero. Adjustable insert of face mill in general mills type a1_a_u
    /// </summary>
    public Boolean AdjZ { get; set; }

    /// <summary>
    /// the minimum allowed machine zero
    /// </summary>
    public Single ZMin { get; set; }

    /// <summary>
    /// the maximum allowed machine zero
    /// </summary>
    public Single ZMax { get; set; }

    #region Implementation of PT307_7

    public override Boolean IsMatchingType(IToolItem item)
    {
      return item.ClassInfo.ISOType == "307_7" ||
             item.ClassInfo.MCType == "MILL_INDEX_DOVETAIL";
    }


    public override void GetDefaults()
    {
      base.GetDefaults();

      this.MaskNr = 1;
      this.MasksSubNr = 9;
    }
    public override void GetData(IToolItem item)
    {
      base.GetData(item);

      this.CMainArc = item.GetPropertyAsFloat("KAPR");
      if (item.GetPropertyAsFloat("DN") > 0)
      {
        this.NeckDia = item.GetPropertyAsFloat("DN");
      }
      this.UseLength = item.GetPropertyAsFloat("LU");

      if (item.GetPropertyAsFloat("DF") > 0)
      {
        this.DMConflict = item.GetPropertyAsFloat("DF");
      }
      this.ZConflict = item.GetPropertyAsFloat("LBX");

      // offset in Z
      if (item.GetPropertyAsFloat("OAL") != 0 && item.GetPropertyAsFloat("OAL") == item.GetPropertyAsFloat("LPR"))
      {
        this.ZInfluence = item.GetPropertyAsFloat("OAL") - item.GetPropertyAsFloat("LS");
      }
      else
      {
        this.ZInfluence = item.GetPropertyAsFloat("LPR");
      }

      this.ZNose = item.GetPropertyAsFloat("AZ");

      //DMNose, define as DC_2
      this.DMNose = item.GetPropertyAsFloat("DC_2");
      if (item.GetPropertyAsFloat("DCN") > 0)
      {
        this.CWidth = item.GetPropertyAsFloat("DCN");
      }

      this.AdjZ = item.GetProperty("ADJBY") == "1";
      this.ZMin = item.GetPropertyAsFloat("ADJRG_MIN");
      this.ZMax = item.GetPropertyAsFloat("ADJRG_MAX");

      if (item.GetPropertyAsShort("ZEFP") > 0)
      {
        this.Teeth = item.GetPropertyAsShort("ZEFP");
      }

      // Following falls back from CICT to ZEFP and then to NOF, each used only while the value is
      // 0.
      this.Following = item.GetPropertyAsShort("CICT") > 0 ? item.GetPropertyAsShort("CICT") : item.GetPropertyAsShort("ZEFP");
      if (this.Following == 0)
      {
        this.Following = item.GetPropertyAsShort("NOF");
      }
    }
    #endregion
  }
  
  internal class pt305_8 : ptGenericInsertMill
  {
    /// <summary>
    /// the effective main cutting angle
    /// </summary>
    public Single CMainArc { get; set; }

    /// <summary>
    /// the minimum nose diameter at the tool seating surface
    /// </summary>
    public Single DMNose { get; set; }

    /// <summary>
    /// the effective free arc
    /// </summary>
    public Single CFreeArc { get; set; }

    public Single DMMin { get; set; }
    public Single DMMax { get; set; }
    
    /// <summary>
    /// enables or disables the adjustment to machine zero. Adjustable insert of face mill in general mills type a1_a_u
    /// </summary>
    public Boolean AdjZ { get; set; }

    /// <summary>
    /// the minimum allowed machine zero
    /// </summary>
    public Single ZMin { get; set; }

    /// <summary>
    /// the maximum allowed machine zero
    /// </summary>
    public Single ZMax { get; set; }

    public Boolean AdjDM { get; set; }
    public Boolean DMChange { get; set; }

    #region Implementation of PT305_08

    public override Boolean IsMatchingType(IToolItem item)
    {
      return item.ClassInfo.ISOType == "305_8" ||
             item.ClassInfo.MCType == "ASSEMBLED_MULTI_POINT_BRIDGE_TOOL_FOR_AXIAL_GROOVING";
    }
    public override void GetDefaults()
    {
      base.GetDefaults();

      this.MaskNr = 1;
      this.MasksSubNr = 221;
    }
    public override void GetData(IToolItem item)
    {
      base.GetData(item);

      this.NeckDia = item.GetPropertyAsFloat("DN");
      this.UseLength = item.GetPropertyAsFloat("LU");
      // No info found about the next two properties, DF and LBX are typically not existing and use of DL/DCON is not working properly
      this.DMConflict = item.GetPropertyAsFloat("DF");
      this.ZConflict = item.GetPropertyAsFloat("LBX");

      // overall lenght applies for manufacturer-generated plates but not for Tooltracer-created ones
      this.Length = item.GetPropertyAsFloat("OAL") + item.GetPropertyAsFloat("AZ");
      // ZNose applies only for Tooltracer-generated plates
      this.ZNose = item.GetPropertyAsFloat("AZ");
      // effective relief angle applies only for manufacturer-generated plates
      this.CFreeArc = item.GetPropertyAsFloat("PRFA");

      this.ZInfluence = item.GetPropertyAsFloat("LPR");
      this.CWidth = -item.GetPropertyAsFloat("CW");
      this.DMMin = item.GetPropertyAsFloat("DCN");
      this.DMMax = item.GetPropertyAsFloat("DCX");
      // The bridge tool always allows diameter adjustment, in the range DCN to DCX.
      this.AdjDM = true;
      this.DMChange = true;

      // number of effectice teeth
      if (item.GetPropertyAsShort("ZEFF") > 0)
      {
        this.Teeth = item.GetPropertyAsShort("ZEFF");
      }

      if (item.GetPropertyAsShort("ZEFF") > 0)
      {
        this.Following = item.GetPropertyAsShort("ZEFF");
      }
    }
    #endregion
  }

  /// <summary>
  /// Inserts for MCSKJTool!!
  /// </summary>
  internal class MCSKJInsertBase : ISOPartDataBase
  {
    public Boolean Cutter { get; set; }
    public Int16 WearPart { get; set; }

    public Single NeckDia { get; set; } //DN

    /// <summary>
    /// IH is checked before HAND only within each letter. R in either field wins over L in the
    /// other, and anything else, including null, yields "N".
    /// </summary>
    public static String GetInsertHand(String IH, String HAND)
    {
     /* The equivalent hand of the cutting insert in relation to the cutting face.
      * R = right-cutting
      * L = left-cutting
      * N or blank = neutral-cutting*/
      if (IH == "R" || HAND == "R")
      {
        return "R";
      }
      else if (IH == "L" || HAND == "L")
      {
        return "L";
      }
      else
      {
        return "N";
      }
    }
  }

  internal class MCSKJInsertBaseGroove : MCSKJInsertBase
  {
    public float CLength { get; set; }
    public float Length { get; set; }
    public float CWidth { get; set; }
    public float CFreeArc { get; set; }
    public float CRadius { get; set; }
  }

  internal class MCSKJInsertBaseThread : MCSKJInsertBase
  {
    public float DMMin { get; set; }
    public float DMMax { get; set; }
  }

  internal class ptGenericGrooveInsert : MCSKJInsertBaseGroove
  {
    public String Adapt { get; set; }
    public String KeyWord { get; set; }
    public override void GetDefaults()
    {
      base.GetDefaults();
      this.MaskNr = 14;
      this.Cutter = true;
      this.WearPart = 1;
    }
    public override void GetData(IToolItem item)
    {
      base.GetData(item);
      this.NeckDia = item.GetPropertyAsFloat("S");

      // cutting length CDX
      if (String.IsNullOrEmpty(item.GetProperty<String>("CDX", throwIfGetDataFails)))
      {
        if (String.IsNullOrEmpty(item.GetProperty<String>("APMX", throwIfGetDataFails)))
        {
          this.CLength = item.GetPropertyAsFloat("PDPT");
        }
        else
        {
          this.CLength = item.GetPropertyAsFloat("APMX");
        }
      }
      else
      {
        this.CLength = item.GetPropertyAsFloat("CDX");
      }

      // toollenght
      this.Length = Math.Max(item.GetPropertyAsFloat("OAL"), item.GetPropertyAsFloat("INSL"));

      // Cutting width
      if (String.IsNullOrEmpty(item.GetProperty<String>("CW", throwIfGetDataFails)))
      {
        // Without CW, the wider of W1 and BW is used.
        this.CWidth = Math.Max(item.GetPropertyAsFloat("W1"), item.GetPropertyAsFloat("BW"));
      }
      else
      {
        this.CWidth = item.GetPropertyAsFloat("CW");
      }
      // free arc
      this.CFreeArc = item.GetPropertyAsFloat("AN");

      // Cutting edge radius
      if (GetInsertHand(item.GetProperty<String>("IH", throwIfGetDataFails), item.GetProperty<String>("HAND", throwIfGetDataFails)) == "R")
      {
        //Right cutting insert, use RER
        if (!String.IsNullOrEmpty(item.GetProperty<String>("RER", throwIfGetDataFails)))
        {
          this.CRadius = item.GetPropertyAsFloat("RER");
        }
        else
        {
          this.CRadius = item.GetPropertyAsFloat("RE");
        }
      }
      else if (GetInsertHand(item.GetProperty<String>("IH", throwIfGetDataFails), item.GetProperty<String>("HAND", throwIfGetDataFails)) == "L")
      {
        //L-Hand, use REL
        if (!String.IsNullOrEmpty(item.GetProperty<String>("REL", throwIfGetDataFails)))
        {
          this.CRadius = item.GetPropertyAsFloat("REL");
        }
        else
        {
          this.CRadius = item.GetPropertyAsFloat("RE");
        }
      }
      else
      {
        // not specified, use either or whatever is given
        if (!String.IsNullOrEmpty(item.GetProperty<String>("RE", throwIfGetDataFails)))
        {
          this.CRadius = item.GetPropertyAsFloat("RE");
        }
        else
        {
          this.CRadius = Math.Max(item.GetPropertyAsFloat("RER"), item.GetPropertyAsFloat("REL"));
        }
      }

      if (item.GetProperty("dataSource") == "Tooltracer")
      {
        // Tooltracer items get a sort key of grade and coating, e.g. "X / Y".
        Sort = item.GetProperty("GRADE") + " / " + item.GetProperty("COATN");
      }

      // Zusätzliche Angaben bzgl. Schneideinsätze, die MCS KJ benötigt
      this.Adapt = item.GetProperty("IFS");
      this.KeyWord = item.GetProperty("CW");

      // Toolguide 1.1 Manual:
      // Direction of cutting:
      // 2: right hand insert (cuts to the right when viewed from the front)
      // 3: left hand insert (cuts to the left when viewed from the front)
      // 1 is default, if not further specified

      String tInsertHand;
      tInsertHand = ptGenericGrooveInsert.GetInsertHand(item.GetProperty("IH"), item.GetProperty("HAND"));
      // 2 is right hand, 3 is left hand and 1 is neutral or unknown, matching the codes listed
      // above.
      this.Sense = (Int16)(tInsertHand == "R" ? 2 : tInsertHand == "L" ? 3 : 1);
    }
  }

  internal class ptGenericThreadInsert : MCSKJInsertBaseThread
  {
    public Single ZMin { get; set; }
    public Single ZMax { get; set; }
    public String Adapt { get; set; }
    public String KeyWord { get; set; }
    public override void GetDefaults()
    {
      base.GetDefaults();
      this.MaskNr = 14;
      this.Cutter = true;
      this.WearPart = 1;
    }
    public override void GetData(IToolItem item)
    {
      base.GetData(item);
      this.NeckDia = item.GetPropertyAsFloat("S");

      // ZMin and ZMax hold the raw TPIN and TPIX counts, not pitches.
      this.ZMin = item.GetPropertyAsFloat("TPIN");
      this.ZMax = item.GetPropertyAsFloat("TPIX");

      // note: TPN ist geometrisch immer kleiner als TPX!
      if (!String.IsNullOrEmpty(item.GetProperty<String>("TPN", throwIfGetDataFails)))
      {
        this.DMMin = item.GetPropertyAsFloat("TPN");
      }
      else if (!String.IsNullOrEmpty(item.GetProperty<String>("TPIX", throwIfGetDataFails)))
      {
        // The most threads per inch give the smallest pitch in millimetres, e.g. 16 TPI gives
        // 25.4 / 16 = 1.5875 mm. A zero TPIX would give infinity.
        this.DMMin = (Single)(25.4 / item.GetPropertyAsFloat("TPIX"));
      }
      else if (!String.IsNullOrEmpty(item.GetProperty<String>("TP", throwIfGetDataFails)))
      {
        this.DMMin = item.GetPropertyAsFloat("TP");
      }
      else if (!String.IsNullOrEmpty(item.GetProperty<String>("TPI", throwIfGetDataFails)))
      {
        // TPI = Teiler Metrisch Inch
        this.DMMin = (Single)(25.4 / item.GetPropertyAsFloat("TPI"));
      }

      if (!String.IsNullOrEmpty(item.GetProperty<String>("TPX", throwIfGetDataFails)))
      {
        this.DMMax = item.GetPropertyAsFloat("TPX");
      }
      else if (!String.IsNullOrEmpty(item.GetProperty<String>("TPIN", throwIfGetDataFails)))
      {
        this.DMMax = (Single)(25.4 / item.GetPropertyAsFloat("TPIN"));
      }
      else if (!String.IsNullOrEmpty(item.GetProperty<String>("TP", throwIfGetDataFails)))
      {
        this.DMMax = item.GetPropertyAsFloat("TP");
      }
      else if (!String.IsNullOrEmpty(item.GetProperty<String>("TPI", throwIfGetDataFails)))
      {
        // This uses the same inch-to-millimetre pitch conversion as DMMin. When only TP or TPI is
        // given, DMMin and DMMax end up equal.
        this.DMMax = (Single)(25.4 / item.GetPropertyAsFloat("TPI"));
      }

      if (item.GetProperty("dataSource") == "Tooltracer")
      {
        Sort = item.GetProperty("GRADE") + " / " + item.GetProperty("COATN");
      }

      // Zusätzliche Angaben bzgl. Schneideinsätze, die MCS KJ benötigt
      this.Adapt = item.GetProperty("IFS");
      this.KeyWord = item.GetProperty("CW");

      String tInsertHand;
      tInsertHand = ptGenericGrooveInsert.GetInsertHand(item.GetProperty("IH"), item.GetProperty("HAND"));
      this.Sense = (Int16)(tInsertHand == "R" ? 2 : tInsertHand == "L" ? 3 : 1);
    }
  }

///////////////////////////////////////////////////////////////////////////////
  internal class pt2_F_1 : ptGenericGrooveInsert
  {
    /// <summary>
    /// the minimum nose diameter at the tool seating surface
    /// </summary>
    public Single ZNose { get; set; }

    /// <summary>
    /// The minimum nose diameter at the tool seating surface. If undefined it is the same like gage diameter
    /// </summary>
    public Single DMNose { get; set; }

    /// <summary>
    /// the footprint radii for machine zero correction values (X-influence)
    /// </summary>
    public Single XInfluence { get; set; }

    /// <summary>
    /// the footprint radii for machine zero correction values (Z-influence)
    /// </summary>
    public Single ZInfluence { get; set; } //PDX//PDY

    #region Implementation of PT2_F_1

    public override Boolean IsMatchingType(IToolItem item)
    {
      // The on-edge groove type matches only when PFS is exactly 1. The other MC types match
      // unconditionally.
      return item.ClassInfo.MCType == "INSERT_IRREGULAR_RECT_GROOVE" ||
             item.ClassInfo.MCType == "INSERT_IRREGULAR_FULL_THREAD_RECT" ||
             (item.ClassInfo.MCType == "INSERT_IRREGULAR_GROOVE_ONEDGE" && item.GetPropertyAsFloat("PFS") == 1) ||
             item.ClassInfo.MCType == "INSERT_IRREGULAR_GROOVE_LAYDOWN" ||
             item.ClassInfo.MCType == "INSERT_IRREGULAR_PARTIAL_THREAD_RECT" ||
             item.ClassInfo.ISOType == "2.F.1";
    }
    public override void GetDefaults()
    {
      base.GetDefaults();

      //bei inserts ist defaultmäßig von 90° auszugehen, ermittelt aus eversing und cduty etc
      this.MasksSubNr = 119;
    }
    public override void GetData(IToolItem item)
    {
      base.GetData(item);
      //modify inserts that are irregular but look like regular inserts for geometric calculation

      //Right cutting insert with left edge sharp
      if (item.GetPropertyAsFloat("IC") > 0)
      {
        // R is tested after L, so if IH and HAND disagree, right hand (128) wins.
        if ((item.GetProperty("IH") == "L") || 
            (item.GetProperty("HAND") == "L"))
        {
          this.MasksSubNr = 129;
        }
        if ((item.GetProperty("IH") == "R") || 
            (item.GetProperty("HAND") == "R"))
        {
          this.MasksSubNr = 128;
        }
        this.ZNose = item.GetPropertyAsFloat("IC");
        // XInfluence keeps the PDX sign only for left hand (129). Right hand, or an IC insert with
        // no hand, keeps the default sub-mask and gets the negated value.
        this.XInfluence = MasksSubNr == 129 ? item.GetPropertyAsFloat("PDX") : -item.GetPropertyAsFloat("PDX");
        this.ZInfluence = -item.GetPropertyAsFloat("PDY");
      }

      if (item.GetPropertyAsFloat("REL") > 0 ||
          item.GetPropertyAsFloat("RER") > 0)
      {
        if (item.GetPropertyAsFloat("REL") != item.GetPropertyAsFloat("RER"))
        {
          //irregular
          if (item.GetPropertyAsFloat("REL") > item.GetPropertyAsFloat("RER"))
          {
            this.MasksSubNr = 270;
          }
          if (item.GetPropertyAsFloat("RER") > item.GetPropertyAsFloat("REL"))
          {
            this.MasksSubNr = 271;
          }
          // This test relies on 270 having been set just above. When REL equals RER the block is
          // skipped, so equal radii never reach here.
          this.CRadius = MasksSubNr == 270 ? item.GetPropertyAsFloat("RER") : item.GetPropertyAsFloat("REL");
          this.DMNose = MasksSubNr == 270 ? item.GetPropertyAsFloat("REL") : item.GetPropertyAsFloat("RER");
          this.XInfluence = MasksSubNr == 270 ? item.GetPropertyAsFloat("PDX") : -item.GetPropertyAsFloat("PDX");
        }
      }


    }
    #endregion
  }
  /// <summary>
  /// IGR Type
  /// </summary>
  internal class pt310_13_igr : ptGenericGrooveInsert
  {
    /// <summary>
    /// the useable length of the cutting insert
    /// </summary>
    public Single UseLength { get; set; }

    /// <summary>
    /// the minimum nose diameter at the tool seating surface
    /// </summary>
    public Single ZNose { get; set; }

    /// <summary>
    /// The minimum nose diameter at the tool seating surface. If undefined it is the same like gage diameter
    /// </summary>
    public Single DMNose { get; set; }
    public Single DMMin { get; set; }

    /// <summary>
    /// the footprint radii for machine zero correction values (X-influence)
    /// </summary>
    public Single XInfluence { get; set; }

    /// <summary>
    /// the footprint radii for machine zero correction values (Z-influence)
    /// </summary>
    public Single ZInfluence { get; set; }

    /// <summary>
    /// shifts the nomenclature of the insert away from the reference point
    /// </summary>
    public Boolean NameGiving { get; set; }

    /// <summary>
    /// active cutting angle tweak
    /// </summary>
    public Int16 ArcInfluence { get; set; }

    /// <summary>
    /// the effective main cutting angle
    /// </summary>

    public Single CMainArc { get; set; }
    /// <summary>
    /// the included angle of the insert
    /// </summary>
    public Single CArc { get; set; }

    #region Implementation of PT310_13

    public override Boolean IsMatchingType(IToolItem item)
    {
      return item.ClassInfo.ISOType == "310_13_IGR" ||
             item.ClassInfo.MCType == "TURN_SOLID_CYLIND_GROOVE_INTERNAL";
    }
    public override void GetDefaults()
    {
      base.GetDefaults();
    }
    public override void GetData(IToolItem item)
    {
      base.GetData(item);

      // With no HAND given, the sub-mask stays at the inherited default, and the sign logic below
      // then treats the tool as left hand.
      if (item.GetProperty("HAND") == "L")
      {
        this.MasksSubNr = 273;
      }
      if (item.GetProperty("HAND") == "R")
      {
        this.MasksSubNr = 193;
      }

      this.CRadius = item.GetPropertyAsFloat("RE");
      this.UseLength = item.GetPropertyAsFloat("OHN");
      if (item.GetPropertyAsFloat("WF") > 0)
      {
        // The sign of XInfluence follows the hand: only sub-mask 193 (HAND R) keeps it positive.
        // No HAND, or L, negates it. WF takes precedence over PDX when it is positive.
        this.XInfluence = MasksSubNr == 193 ? item.GetPropertyAsFloat("WF") : -item.GetPropertyAsFloat("WF");
      }
      else
      {
        this.XInfluence = MasksSubNr == 193 ? item.GetPropertyAsFloat("PDX") : -item.GetPropertyAsFloat("PDX");
      }
      this.ZInfluence = item.GetPropertyAsFloat("LTA");
      this.NameGiving = true;
      this.DMMin = item.GetPropertyAsFloat("DMIN");

      //Active cutting angle tweak
      this.ArcInfluence = item.GetPropertyAsShort("EFFECTIVE_ANGLE");
      if (item.GetProperty("HAND") == "L")
      {
        // Left-hand tools mirror the effective angle, e.g. 5 becomes -5.
        this.ArcInfluence = (Int16)(-ArcInfluence);
      }

      // the effective main cutting angle
      this.CMainArc = item.GetPropertyAsShort("KAPR");
      this.CArc = item.GetPropertyAsShort("EPSR");
    }
    #endregion
  }
}
