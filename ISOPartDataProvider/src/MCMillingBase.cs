using System;
using System.Linq;
using GalviDex.ISOPartDataProxy;

namespace ISOPartDataProvider
{
    /// <summary>
    /// Common "Mask 1" for all milling tools.
    /// </summary>
    public class MCMillingBase : ISOPartDataBase
    {
        /// <summary>
        /// Mask 1, item1=true
        /// Cutter flag to determine whether selected tool is a cutter:
        /// false = no cutter, tool is a driver or similar
        /// true = cutter
        /// </summary>
        public bool Cutter { get; set; }

        /// <summary>
        /// Mask 1, item2=true
        /// Special naming required
        /// Item 3.3 provides more details regarding type of name allocation.
        /// If the "Designation" (e.g. insert type) is to be given, please note the following:
        /// In the case of thread mill cutters, TR-Nr.
        /// In the case of tap drills, tap designation.
        /// Only a maximum of 36 character is shown on the screen display.
        /// </summary>
        public bool NameGiving { get; set; }

        /// <summary>
        /// Mask 1, item2.1.1.1=spara
        /// Saved number from search mask
        /// </summary>
        public short WearPart { get; set; }


        #region MC Type "MILL"
        /// <summary>
        /// 03 - Mask 1, item3.1 = mc parameter TD30
        /// Tool diameter programmed
        /// </summary>
        public float DMC { get; set; }
        /// <summary>
        /// 04 - Mask 1, item3.1 = mc parameter TD31
        /// Tool length programmed, replaceable component
        /// </summary>
        public float CLength { get; set; }
        /// <summary>
        /// 05 - Mask 1, item3.1 = mc parameter TD32
        /// Tool length programmed, total tool length
        /// </summary>
        public float Length { get; set; }
        /// <summary>
        /// Mask 1, item3.3 = mc parameter TD33
        /// Length valid in Z axis direction during tool data processing.
        /// </summary>
        public float ZInfluence { get; set; }
        /// <summary>
        /// Mask 1, item3.4 = mc parameter TD34
        /// Designation text/attribute word
        /// </summary>
        public string KeyWord { get; set; }
        /// <summary>
        /// Mask 1, item3.5 = mc parameter TD35
        /// Number of teeth/pitches
        /// </summary>
        public short Teeth { get; set; }
        /// <summary>
        /// Mask 1, item3.6.2 = mc parameter TD362
        /// Control: Tool is an angle milling cutter if the specified angle is other than 90°
        /// </summary>
        public float CArc { get; set; }
        /// <summary>
        /// Mask 1, item3.7 = mc parameter TD37
        /// For cutting material limiting action C1:
        /// 25: Tool for drilling up / or along the Z axis
        /// 20: General cutting tool for application in the X/Z plane (e.g. turning trepanning tool)
        /// 15: Mean size for selection of tool (e.g. for tool changing).
        /// </summary>
        public float DMMin { get; set; }

        #endregion "MC Type "MILL""
    }
}
