using System;
using System.Linq;
using GalviDex.ISOPartDataProxy;
using ISOPartDataProvider.Extensions;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Common "Basic Module" data for all item types.
    /// Always named "ISOPartDataXXX", where XXX is the name of the data for the respective module.
    /// </summary>
    public class ISOPartDataGeneric : PartDataInternal, IPartData
    {
        //
        //  The following items are derived from "Mask 0" (Power-on)
        //

        ///<summary>
        /// Mask 0: This parameter must be defined
        /// Mask Number of tool template
        /// </summary>
        public short MaskNr { get; set; }

        /// <summary>Mask 0: This parameter must be defined
        /// Template submask number
        /// </summary>
        public short? MasksSubNr { get; set; }
        /// <summary>
        /// Mask 0
        /// Primary user-defined name 1
        /// This parameter is introduced as "description"
        /// Must not contain a "#" since reserved for separation of P1 / P2 / P3 info string onto HMI display.
        /// </summary>
        public string Descript { get; set; }

        /// <summary>
        /// Mask 0
        /// Secondary user-defined name 2
        /// If the nominal diameter is part of the searchable parameter set, 
        /// this parameter can be set to a freely choosable designation
        /// Must not contain a "#" since reserved for separation of P1 / P2 / P3 info string onto HMI display.
        /// </summary>
        public string Design { get; set; }

        /// <summary>
        /// Mask 0
        /// Cutting material adjustment
        /// Material Index
        /// defined on the basis of DIN 4000
        /// Must not contain a "#" since reserved for separation of P1 / P2 / P3 info string onto HMI display.
        /// </summary>
        public string Sort { get; set; }

        /// <summary>
        /// Mask 0
        /// Assembly weight of the cutting edge
        /// Units of measurement determined in user settings.
        /// </summary>
        public float Weight { get; set; }

        /// <summary>
        /// Mask 0
        /// Data identification, test function P2 for mask operations
        /// P1 = Machine Master Manufacturer No.,
        /// P2 = G & H parameters, 
        /// P3 = No. of offset per master data, 
        /// P4 = Increment factor (cutting teeth number), 
        /// P5 = Max. measurement correctable, 
        /// P6 = Offset per definition (permissible values: OPGR1, GEOM)
        /// P7 = Monitoring of mask attributes, Dimensions
        /// P8 = Monitoring of masking attributes, Cutter correction
        /// </summary>
        public string O6 { get; set; }

        /// <summary>
        /// Mask 0
        /// Coolant without / with
        /// 0 = no
        /// 1 = yes
        /// </summary>
        public bool Coolent { get; set; }

        /// <summary>
        /// Mask 0
        /// Spindle orientation rotation area
        /// In degrees view from the holding surface of the holder
        /// ±0 =no rotation area defined
        /// 1 Rotation range counter clockweise - Range from 4.2. to the set value
        /// 2 Rotation range clockwise - Range from 4.2. to the set value
        /// 3 Rotation range clockwise + counter clockwise –½ range from 4.2. to the set value
        /// </summary>
        public short Sense { get; set; }

        /// <summary>
        /// Mask 1
        /// Rotation range
        /// Defines the channel spindle area. With indexing units implements this 
        /// at selecting of the tool for defining the engaging area with the chuck. With spindles without orientation deflection 
        /// but work shaft chosen the orientation is given 
        /// Unit tool length. The length is synchronously tracked with the change of the tool length.
        /// </summary>
        public float? SpinArc { get; set; }

        /// <summary>
        /// Mask 1
        /// Rotation handedness
        /// 0: - (presetting)
        /// 1: - (neutral)
        /// 2: Right
        /// 3: Left
        /// </summary>
        public short? SpinDir { get; set; }

        /// <summary>
        /// Mask 0
        /// Processing instructions M1 side (I/S)
        /// </summary>
        public int? MatchM1 { get; set; }

        /// <summary>
        /// Mask 0
        /// Cutting mode C1 side (I/S)
        /// </summary>
        public int? MatchC1 { get; set; }

        /// <summary>
        /// Mask 0
        /// Cutting limiting action C2 side (S)
        /// </summary>
        public int? MatchC2 { get; set; }

        /// <summary>
        /// Mask 7
        /// Standard tool
        /// 0: Alternative tool
        /// 1: Standard tool
        /// </summary>
        public bool OStandard { get; set; }

        /// <summary>
        /// Mask 7
        /// Quantity
        /// </summary>
        public short OQuant { get; set; }

        /// <summary>
        /// Mask 7
        /// Package size
        /// _No info
        /// Value greater 0: Identical cutting edges
        /// 0: Number of cutting edges is not definite
        /// -1: Non-overlapping cutting edges, number undefined
        /// -2: overlapping cutting edge, number is undefined
        /// </summary>
        public short? PackageSize { get; set; }

        /// <summary>
        /// Mask 0
        /// Master data series
        /// Data from short list
        /// </summary>
        public string O7 { get; set; }

        /// <summary>
        /// Mask 0
        /// Initial value for globally used parameters <Size 1> Milling
        /// </summary>
        public float MatchSize1 { get; set; }

        /// <summary>
        /// Mask 0
        /// Initial value for globaly used parameter <Area minimum 1>, milling
        /// </summary>
        public float MatchCMin1 { get; set; }

        /// <summary>
        /// Mask 0
        /// Initial value for globaly used parameter <Area maximum 1>, milling
        /// </summary>
        public float MatchCMax1 { get; set; }

        /// <summary>
        /// Mask 0
        /// Initial value for globaly used parameter <Machining mode M1> mill
        /// </summary>
        public short MatchMMode1 { get; set; }

        /// <summary>
        /// Mask 0
        /// Initial value for globaly used parameter <Cutting motion C1> Mill
        /// </summary>
        public short MatchCMode1 { get; set; }
        #region IPartData Members

        /// <summary>
        /// Accepts every item, so this class serves as the catch-all; subclasses narrow the match
        /// by overriding this method.
        /// </summary>
        public virtual bool IsMatchingType(IToolItem item)
        {
            return true;
        }

        /// <summary>
        /// Sets values that GetData may later overwrite. Subclasses call this base first and then
        /// replace MaskNr or MasksSubNr.
        /// </summary>
        public virtual void GetDefaults()
        {
            OStandard = true;
            OQuant = 1;
            PackageSize = 1;
            Sense = 2;
            SpinDir = 2;
            // O7 becomes the simple class name, i.e. the text after the last '.' of the full type
            // name, so a pt304_8 instance yields "pt304_8".
            O7 = GetType().ToString().Split(new char[] { '.' }).Last();
        }
        /// <summary>
        /// When false, property reads in GetData pass false and so are asked not to throw on
        /// missing data. Subclasses may override this to make reads strict.
        /// </summary>
        protected virtual bool throwIfGetDataFails { get { return false; } }
        public virtual void GetData(IToolItem item)
        {
            // Only the exact string "1" means coolant. Null, empty or any other value gives false.
            Coolent = item.GetProperty<string>("CSP", throwIfGetDataFails) == "1";
            SpinArc = item.GetFirstNonEmptyPropertyWithIndex<float>("FHA");
            // "R" maps to 2 and "L" maps to 3, following the SpinDir codes. Anything else,
            // including null, falls back to 1 (neutral).
            switch (item.GetProperty<string>("FHH", throwIfGetDataFails))
            {
                case "R":
                    SpinDir = 2;
                    break;
                case "L":
                    SpinDir = 3;
                    break;
                default:
                    SpinDir = 1;
                    break;
            }
            // Inserts are recognised by any one of three class codes. Only the M1 side gets a
            // match code, and all C-side values are reset to fixed neutral values.
            if(item.ClassInfo.MCType.StartsWith("INSERT") || item.ClassInfo.GTCType.StartsWith("INS") || item.ClassInfo.ISOType.StartsWith("201"))
            {
                // The insert variant passes "IIC" as an extra eighth argument, which the
                // non-insert M1 call leaves out.
                MatchM1 = MatchCodeMapping.GetWTId(item.GetFirstNonEmptyPropertyWithIndex<string>("CCTMS"),
                                                   item.GetFirstNonEmptyPropertyWithIndex<string>("CCFMS"),
                                                   item.GetFirstNonEmptyPropertyWithIndex<string>("CZCMS"),
                                                   item.GetFirstNonEmptyPropertyWithIndex<string>("CCMS"),
                                                   item.GetFirstNonEmptyPropertyWithIndex<string>("UST"),
                                                   item.GetFirstNonEmptyPropertyWithIndex<string>("CUBMS"),
                                                   item.GetProperty<float>("DCONMS", throwIfGetDataFails),
                                                   item.GetFirstNonEmptyPropertyWithIndex<string>("IIC"));
                MatchMMode1 = 1; // always "positive"
                MatchSize1 = 0; // ingored for inserts
                // Explicitly null, so inserts carry no C1 or C2 match code even when GetData runs
                // again on a reused instance.
                MatchC1 = new int?();
                MatchC2 = new int?();
                MatchCMode1 = 1; // always no cutting motion
                MatchCMin1 = 0;
                MatchCMax1 = 0;
            }
            else
            {
                // Uses the same MS-side keys as the insert branch but without "IIC".
                MatchM1 = MatchCodeMapping.GetWTId(item.GetFirstNonEmptyPropertyWithIndex<string>("CCTMS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CCFMS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CZCMS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CCMS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("UST"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CUBMS"),
                                           item.GetProperty<float>("DCONMS", throwIfGetDataFails));
                // .Value throws when the mapping returns no value, so every non-insert item must
                // give a match mode here.
                MatchMMode1 = MatchCodeMapping.GetMatchMode(item.GetFirstNonEmptyPropertyWithIndex<string>("CCTMS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CCMS")).Value;
                // The seventh argument is 0 on the M side, while the C side passes the first
                // non-zero of DCONNWS and DCBN in that slot.
                MatchSize1 = (float)MatchCodeMapping.GetMatchSize(item.GetFirstNonEmptyPropertyWithIndex<string>("CCTMS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CCMS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CZCMS"),
                                           item.GetProperty<float>("DCON", throwIfGetDataFails),
                                           item.GetProperty<float>("DCONMS", throwIfGetDataFails),
                                           item.GetProperty<float>("H", throwIfGetDataFails),
                                           0,
                                           item.GetProperty<string>("CUBMS", throwIfGetDataFails)).Value;
                // C1 and C2 are built from the WS-side keys, which mirror the MS-side keys used
                // for M1.
                MatchC1 = MatchCodeMapping.GetWTId(item.GetFirstNonEmptyPropertyWithIndex<string>("CCTWS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CCFWS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CZCWS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CCWS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("UST"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CUBWS"),
                                           item.GetProperty<float>("DCONWS", throwIfGetDataFails),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("IIC"));
                // Unlike the other calls, this one reads UST and CUBWS with plain GetProperty and
                // not the first non-empty indexed variant.
                MatchC2 = MatchCodeMapping.GetWTId2(item.GetFirstNonEmptyPropertyWithIndex<string>("CCTWS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CCFWS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CZCWS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CCWS"),
                                           item.GetProperty<string>("UST", throwIfGetDataFails),
                                           item.GetProperty<string>("CUBWS", throwIfGetDataFails));
                // DCONNWS takes precedence over DCBN, and DCONXWS over DCBX, when both are
                // present.
                MatchCMode1 = MatchCodeMapping.GetMatchMode(item.GetFirstNonEmptyPropertyWithIndex<string>("CCTWS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CCWS"),
                                           new string[] { item.GetProperty<string>("DCONNWS", throwIfGetDataFails), item.GetProperty<string>("DCBN", throwIfGetDataFails) }.FirstNonNull(),
                                           new string[] { item.GetProperty<string>("DCONXWS", throwIfGetDataFails), item.GetProperty<string>("DCBX", throwIfGetDataFails) }.FirstNonNull()).Value;
                // The fourth argument (DCON on the M side) is 0 here, and DCONWS takes the DCONMS
                // slot.
                MatchCMin1 = (float)MatchCodeMapping.GetMatchSize(item.GetFirstNonEmptyPropertyWithIndex<string>("CCTWS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CCWS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CZCWS"),
                                           0,
                                           item.GetProperty<float>("DCONWS", throwIfGetDataFails),
                                           item.GetProperty<float>("H", throwIfGetDataFails),
                                           new float[] { item.GetProperty<float>("DCONNWS", throwIfGetDataFails), item.GetProperty<float>("DCBN", throwIfGetDataFails) }.FirstNonZero(),
                                           item.GetProperty<string>("CUBWS", throwIfGetDataFails)).Value;
                // The maximum comes from DCONXWS, or from DCBX when DCONXWS is zero.
                MatchCMax1 = (float)MatchCodeMapping.GetMatchSizeMax(item.GetFirstNonEmptyPropertyWithIndex<string>("CCTWS"),
                                           item.GetFirstNonEmptyPropertyWithIndex<string>("CCWS"),
                                           new float[] { item.GetProperty<float>("DCONXWS", throwIfGetDataFails), item.GetProperty<float>("DCBX", throwIfGetDataFails) }.FirstNonZero()).Value;
            }
            // Weight is read after the match codes. Sense is then overwritten from HAND, replacing
            // the default of 2.
            Weight = item.GetProperty<float>("WT", throwIfGetDataFails);
            // Same mapping as FHH above: "R" gives 2, "L" gives 3 and anything else gives 1.
            switch (item.GetProperty<string>("HAND", throwIfGetDataFails))
            {
                case "R":
                    Sense = 2;
                    break;
                case "L":
                    Sense = 3;
                    break;
                default:
                    Sense = 1;
                    break;
            }
        }
        #endregion

        #region Overrides
        /// <summary>
        /// Fields are appended unquoted-escaped, so a null value shows as an empty string between
        /// the quotes.
        /// </summary>
        public override string ToString()
        {
            return base.ToString() + ": O6='" + O6 + "', Descript='" + Descript + "', Design='" + Design + "', Sort='" + Sort + "'";
        }
        #endregion

        #region IPartData explicit member implementations
        /// <summary>
        /// Explicit implementation that exposes the base InheritanceLevel through the IPartData
        /// interface.
        /// </summary>
        int IPartData.InheritanceLevel { get { return base.InheritanceLevel; } }
        #endregion
    }
}
