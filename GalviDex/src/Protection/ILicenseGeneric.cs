using System.Collections.Generic;

namespace GalviDex.Protection
{
    /// <summary>
    /// A licence as the licence model hands it out.
    /// </summary>
    public interface ILicenseGeneric
    {
        WTLicense.Mode Mode { get; }
        string DisplayString { get; }
        Dictionary<string, object> AdditionalInformation { get; }
    }
}
