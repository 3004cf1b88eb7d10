/*
 * Holds CodeMeter license records: a plain generic record, plus CNC archive and logistic variants
 * that are built from an existing generic license and add one product-specific field.
 */
using System.Collections.Generic;
using System.Linq;

namespace GalviDex.Protection.detail.CodeMeter
{
    #region Codemeter specific license implementation

    internal class CodeMeterLicenseGeneric : ILicenseCodeMeter
    {
        public int ProductCode { get; set; }
        public WTLicense.Mode Mode { get; set; }
        public string DisplayString { get; set; }
        public Dictionary<string, object> AdditionalInformation { get; set; }
    }

    internal class CodeMeterLicenseCNCArchive : ILicenseCodeMeter, ILicenseCNCArchive
    {
        public CodeMeterLicenseCNCArchive(ILicenseGeneric license)
        {
            Mode = license.Mode;
            DisplayString = license.DisplayString;
            // ToDictionary builds a separate dictionary, so later edits to the source license's
            // entries don't reach this copy; a null license or null AdditionalInformation throws
            // here.
            AdditionalInformation = license.AdditionalInformation.ToDictionary(e => e.Key, e => e.Value);
        }

        /// <summary>
        /// The constructor does not copy ProductCode, so it stays 0 until set.
        /// </summary>
        public int ProductCode { get; set; }
        public WTLicense.Mode Mode { get; set; }
        public string DisplayString { get; set; }
        public Dictionary<string, object> AdditionalInformation { get; set; }
        /// <summary>
        /// Defaults to false; WTLicense.IsCNCArchiveModuleLicenseValid needs it true as well as a
        /// non-Compact mode.
        /// </summary>
        public bool IsModule { get; set; }
    }

    internal class CodeMeterLicenseLogistic : ILicenseCodeMeter, ILicenseLogistic
    {
        public CodeMeterLicenseLogistic(ILicenseGeneric license)
        {
            Mode = license.Mode;
            DisplayString = license.DisplayString;
            AdditionalInformation = license.AdditionalInformation.ToDictionary(e => e.Key, e => e.Value);
        }

        public int ProductCode { get; set; }
        public WTLicense.Mode Mode { get; set; }
        public string DisplayString { get; set; }
        public Dictionary<string, object> AdditionalInformation { get; set; }
        public int Sites { get; set; }
    }

    #endregion
}
