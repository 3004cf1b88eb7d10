using System.Collections.Generic;

namespace GalviDex.Protection
{
    /// <summary>
    /// One licence box: its display string and what else the box tells.
    /// </summary>
    public struct HardwareInformation
    {
        public string DisplayString;
        public Dictionary<string, object> AdditionalInformation;
    }
}
