using System;
using System.Collections.Generic;

namespace GalviDex.Protection.detail
{
    /// <summary>
    /// Interface that is used by the different versions of wibukey to have a common base
    /// </summary>
    internal abstract class ILicenseHardware
    {
        public delegate void DgHardwareChanged();
        public event DgHardwareChanged OnHardwareChange;

        public abstract Version HardwareVersion();
        public abstract Dictionary<string, HardwareInformation> HardwareInformation();
        public abstract bool ExistLicense(WTLicense.Product product);
        public abstract ILicenseGeneric OccupyLicense(WTLicense.Product product);
        public abstract bool ReleaseLicense(ILicenseGeneric license);

        /// <summary>
        /// Implementations call this when the key changes. WTLicense then re-checks all occupied
        /// licenses.
        /// </summary>
        protected virtual void EmitHardwareChanged()
        {
            OnHardwareChange?.Invoke();
        }
    }
}
