using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Timers;
using GalviDex.Protection.detail;

namespace GalviDex.Protection
{
    /// <summary>
    /// Static class that provides a simple interface to the products license model. 
    /// </summary>
    public static class WTLicense
    {
        /// <summary>
        /// Reference to our Wibu-Hardware interface.
        /// </summary>
        private static ILicenseHardware _hardware;

        /// <summary>
        /// Reference to a repetimg timer. Used to check if a license has been disabled.
        /// </summary>
        private static System.Timers.Timer _timer;

        /// <summary>
        /// The time in milliseconds between checks.
        /// </summary>
        private static readonly double _timerInterval = 30e3;

        /// <summary>
        /// A dictionary with all Wibu licenses this model handles.
        /// </summary>
        private static readonly Dictionary<Product, ILicenseGeneric> _licenses = new Dictionary<Product, ILicenseGeneric>();

        /// <summary>
        /// For synchronization.
        /// </summary>
        private static object _mutex = new object();

        /// <summary>
        /// SynchronizationContext for this class. Used to raise events.
        /// </summary>
        public static SynchronizationContext SynchronizationContext;

        /// <summary>
        /// Static constructor.
        /// <br>Tries to establish a relationsship between our Wibu-Hardware and our model.
        /// <br>Retains a reference of our Wibu-Hardware.
        /// <br>Starts a handler for a possibly occurring hardware change.</br>
        /// </summary>
        static WTLicense()
        {
            // The whole body runs under _mutex, and the static constructor runs once per
            // AppDomain. Any exception is swallowed, so a failure leaves _hardware null or the
            // model partly set up rather than failing type initialization.
            lock (_mutex)
            {
                try
                {
                    lock (_mutex)
                    {
                        #region Get hardware information

                        if (detail.CodeMeter.Hardware.CheckForHardware())
                            _hardware = new detail.CodeMeter.Hardware();

                        // Without hardware no handler or timer is set up, so ExistLicense always
                        // returns false and every LicenseMode stays Compact.
                        if (_hardware is null)
                            return;

                        #endregion

                        #region Synchronization Context

                        // This captures the context of whichever thread first touches WTLicense.
                        // On a plain thread with no context it is null, and RaiseSyncEvent would
                        // then throw.
                        SynchronizationContext = SynchronizationContext.Current;

                        #endregion

                        #region Add Hardware change event handler

                        // Removing before adding keeps the handler attached only once.
                        _hardware.OnHardwareChange -= HardwareChanged;
                        _hardware.OnHardwareChange += HardwareChanged;

                        #endregion

                        #region Time for repeating checks

                        // Only create the timer once
                        if (_timer is null)
                        {
                            _timer = new System.Timers.Timer(_timerInterval);
                            _timer.Elapsed += OnCheckTimerElapsed;
                            _timer.AutoReset = true;
                            _timer.Enabled = true;
                        }

                        #endregion
                    }

                    #region Initialize the model

                    // If our general license is available this will initialize the model.
                    // Other licenses will be occupied.
                    OccupyProtectionLicense();

                    #endregion
                }
                catch
                {
                }
            }
        }

        /// <summary>
        /// Checks the validity of all licenses with each imported hardware change event.
        /// <br> Raises events.</br>
        /// </summary>
        private static void HardwareChanged()
        {
            try
            {
                // The product list is taken before the Protection check because that check may
                // abandon every license. The list is only used after it succeeds.
                var occupiedProducts = _licenses.Keys.Where(x => x != Product.Protection).ToArray();

                #region Only execute if minimum license is available

                // If Protection cannot be occupied, OccupyProtectionLicense has already abandoned
                // all licenses and raised their Compact events.
                if (!OccupyProtectionLicense()) return;

                #endregion

                #region Execute for each occupied license

                foreach (var product in occupiedProducts)
                {
                    #region Current mode is retained

                    var beforeMode = LicenseMode(product);

                    #endregion

                    #region Check thru release and occupy

                    // Releasing and then occupying again forces a new hardware query. This means a
                    // key that was pulled or swapped is noticed even if the cached mode looks
                    // valid.
                    DoReleaseLicense(product);
                    DoOccupyLicense(product);

                    #endregion

                    #region New mode is compared to old; event is raised

                    // An event is raised only when the mode actually differs, so an unchanged key
                    // produces no notifications.
                    var afterMode = LicenseMode(product);
                    if (beforeMode != afterMode)
                        RaiseSyncEvent(product, afterMode);

                    #endregion
                }

                #endregion
            }
            catch
            {
            }
        }
        public static Dictionary<Product, ILicenseGeneric> Licenses { get { return _licenses; } }

        public static Version HardwareVersion
        {
            get { return _hardware?.HardwareVersion(); }
        }

        public static Dictionary<string, HardwareInformation> HardwareInformation
        {
            get
            { return _hardware?.HardwareInformation() ?? new Dictionary<string, HardwareInformation>(); }
        }

        #region Simplified check methods

        [Obsolete("Simplified check methods should be replaced by either method LicenseMode or method License", false)]
        public static bool IsProtectionLicenseValid => LicenseMode(Product.Protection) != Mode.Compact;

        [Obsolete("Simplified check methods should be replaced by either method LicenseMode or method License", false)]
        public static bool IsToolLibraryLicenseValid => LicenseMode(Product.ToolLibrary) != Mode.Compact;

        [Obsolete("Simplified check methods should be replaced by either method LicenseMode or method License", false)]
        public static bool IsCNCArchiveLicenseValid => LicenseMode(Product.CNCArchive) != Mode.Compact;

        [Obsolete("Simplified check methods should be replaced by either method LicenseMode or method License", false)]
        public static bool IsCNCArchiveModuleLicenseValid =>
            LicenseMode(Product.CNCArchive) != Mode.Compact && (License(Product.CNCArchive) as ILicenseCNCArchive)?.IsModule == true;

        [Obsolete("Simplified check methods should be replaced by either method LicenseMode or method License", false)]
        public static bool IsLogisticsLicenseValid => LicenseMode(Product.Logistic) != Mode.Compact;

        [Obsolete("Simplified check methods should be replaced by either method LicenseMode or method License", false)]
        public static bool IsProcessLicenseValid => LicenseMode(Product.Process) != Mode.Compact;

        [Obsolete("Simplified check methods should be replaced by either method LicenseMode or method License", false)]
        public static bool IsRCToolLicenseValid => LicenseMode(Product.RCTool) != Mode.Compact;

        [Obsolete("Simplified check methods should be replaced by either method LicenseMode or method License", false)]
        public static bool IsPresettingLicenseValid => LicenseMode(Product.Presetting) != Mode.Compact;

        #endregion

        #region Alert event

        /// <summary>
        /// Delegate
        /// </summary>
        /// <param name="product"><see cref="Product"/></param>
        /// <param name="mode"><see cref="Mode"/></param>
        public delegate void DgLicenseChanged(Product product, Mode mode);

        /// <summary>
        /// Event that is raised if the mode of a given license has changed.
        /// </summary>
        public static event DgLicenseChanged OnLicenseChange;

        /// <summary>
        /// Method that raises the change event.
        /// <br> Synchronized via SynchronizationContext.</br>
        /// </summary>
        /// <param name="product"><see cref="Product"/></param>
        /// <param name="mode"><see cref="Mode"/></param>
        private static void RaiseSyncEvent(Product product, Mode mode)
        {
            // Send blocks the calling timer or hardware thread until handlers finish on the
            // captured context. A handler that waits on that thread while the caller holds a lock
            // can deadlock.
            SynchronizationContext.Send(delegate (object argus) {  OnLicenseChange?.Invoke(product, mode); }, null);
        }

        #endregion

        #region Checking mechanism

        /// <summary>
        /// This runs on a thread-pool thread every 30 s (_timerInterval 30e3 ms), with AutoReset
        /// on. It takes no lock of its own, so a slow tick can overlap the next one.
        /// </summary>
        private static void OnCheckTimerElapsed(Object source, ElapsedEventArgs e)
        {
            #region Only execute if minimum license is available

            // Only products already in _licenses are re-occupied, so the timer never adds new
            // products. It works on a snapshot because OccupyLicense replaces dictionary entries.
            if (OccupyProtectionLicense())
                foreach (var item in _licenses.Keys.Where(x => x != Product.Protection).ToArray())
                    OccupyLicense(item);

            #endregion

            #region Abandon licenses

            else
                AbandonAllLicenses();

            #endregion
        }

        #endregion

        #region Access to our stored license objects

        /// <summary>
        /// Checks to see if a license is held.
        /// </summary>
        /// <param name="product"><see cref="Product"/></param>
        /// <returns>If this model holds the key.</returns>
        public static bool ExistLicense(Product product)
        {
            lock (_mutex)
            {
                return _hardware?.ExistLicense(product) ?? false;
            }
        }

        /// <summary>
        /// Tries to retrieve a license.
        /// </summary>
        /// <param name="product"><see cref="Product"/></param>
        /// <returns>If we could acquire the license.</returns>
        private static bool DoOccupyLicense(Product product)
        {
            lock (_mutex)
            {
                // Init to empty license.
                ILicenseGeneric license = new EmptyLicenseGeneric();

                #region Breaks if no hardware OR lo ProtectionLicense

                try
                {
                    // Protection itself is always queried. Other products are queried only while
                    // Protection is above Compact, otherwise they keep the empty license.
                    if (_hardware != null
                        && (
                        product == Product.Protection
                        || LicenseMode(Product.Protection) != Mode.Compact
                    ))
                    {
                        license = _hardware.OccupyLicense(product);
                    }
                }
                catch
                {
                }

                #endregion

                // The entry is always written, even on failure or exception, so after any occupy
                // attempt License(product) returns an object rather than null.
                _licenses[product] = license;

                return LicenseMode(product) != Mode.Compact;
            }
        }

        /// <summary>
        /// Tries to retrieve the general license.
        /// </summary>
        /// <returns>If we could acquire the license.</returns>
        private static bool OccupyProtectionLicense()
        {
            bool protectionLicenseValid = false;

            #region If license exists

            // A missing Protection license abandons everything, including Protection, which raises
            // Compact events for each license that was valid before.
            if (ExistLicense(Product.Protection))
            {
                Mode before = LicenseMode(Product.Protection);

                protectionLicenseValid = DoOccupyLicense(Product.Protection);

                Mode after = LicenseMode(Product.Protection);

                if (before != after)
                    RaiseSyncEvent(Product.Protection, after);
            }

            #endregion

            #region No license

            else AbandonAllLicenses();

            #endregion

            return protectionLicenseValid;
        }

        /// <summary>
        /// Tries to occupy a license.
        /// </summary>
        /// <param name="product"><see cref="Product"/></param> 
        /// <returns>If we could acquire the license.</returns>
        public static bool OccupyLicense(Product product)
        {
            try
            {
                // Protection goes its own way because losing it must abandon the other licenses.
                if (product == Product.Protection)
                    return OccupyProtectionLicense();

                #region Track change

                Mode before = LicenseMode(product);

                bool occupy = DoOccupyLicense(product);

                Mode after = LicenseMode(product);
                if (before != after)
                    RaiseSyncEvent(product, after);

                #endregion

                return occupy;

            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Tries to occupy all licenses that are passed in the param array.
        /// </summary>
        /// <param name="products"><see cref="Product"/>s to occupy.</param>
        /// <returns>How many licenses we could retrieve.</returns>
        public static int OccupyLicenses(params Product[] products)
        {
            int count = 0;
            foreach (var item in products)
            {
                count += OccupyLicense(item) ? 1 : 0;
            }

            return count;
        }

        /// <summary>
        /// Tries to release a license.
        /// </summary>
        /// <param name="product"><see cref="Product"/></param>
        /// <returns></returns>
        private static bool DoReleaseLicense(Product product)
        {
            lock (_mutex)
            {
                try
                {
                    #region Breaks if no hardware OR lo ProtectionLicense

                    // Without hardware or Protection there is nothing to give back to the key, so
                    // the entry is only reset. This counts as a successful release.
                    if (_hardware == null
                        || LicenseMode(Product.Protection) == Mode.Compact)
                    {
                        AbandonLicense(product);
                        return true;
                    }

                    #endregion

                    #region Breaks if there is nothing to release

                    ILicenseGeneric license = License(product);
                    if (license == null
                         || license.Mode == Mode.Compact)
                    {
                        return true;
                    }

                    #endregion

                    bool releaseLicense = _hardware.ReleaseLicense(license);

                    // The entry is reset even if the hardware release returned false, so the model
                    // never keeps a license it tried to release.
                    _licenses[product] = new EmptyLicenseGeneric();

                    return releaseLicense;
                }
                catch
                {
                }
                return false;
            }
        }

        /// <summary>
        /// Tries to release the license attached to this object.
        /// </summary>
        /// <param name="product"><see cref="Product"/></param>
        /// <returns>If the license was released.</returns>
        public static bool ReleaseLicense(Product product)
        {
            #region Track change

            Mode before = LicenseMode(product);

            bool release = DoReleaseLicense(product);

            Mode after = LicenseMode(product);
            if (before != after)
                RaiseSyncEvent(product, after);

            #endregion

            return release;
        }

        /// <summary>
        /// Tries to release al licenses whose key are present in the dictionary.
        /// </summary>
        /// <returns>How many licenses where released.</returns>
        public static int ReleaseAllLicenses()
        {
            int numAbandoned = 0;
            // This works on a snapshot of the keys because ReleaseLicense rewrites dictionary
            // entries while the loop runs.
            foreach (var item in _licenses.Keys.ToArray())
            {
                numAbandoned += ReleaseLicense(item) ? 1 : 0;
            }

            return numAbandoned;
        }

        /// <summary>
        /// Tries to abandon the license atached to this object. (Does not release the license.)
        /// <br>Raises events.</br>
        /// </summary>
        /// <param name="product">Licens type</param>
        /// <see cref="Product"/>
        private static void AbandonLicense(Product product)
        {
            // The entry is replaced without telling the hardware. The event fires only if the
            // license was above Compact before.
            Mode before = LicenseMode(product);

            _licenses[product] = new EmptyLicenseGeneric();

            if (before != Mode.Compact)
                RaiseSyncEvent(product, Mode.Compact);
        }

        /// <summary>
        /// Abandons all licenses whose key are present in the dictioanry.
        /// </summary>
        public static void AbandonAllLicenses()
        {
            foreach (var item in _licenses.Keys.ToArray())
            {
                AbandonLicense(item);
            }
        }

        #endregion

        #region Property acces

        /// <summary>
        /// License that is retained here.
        /// </summary>
        /// <param name="product"><see cref="Product"/></param> 
        public static ILicenseGeneric License(Product product)
        {
            try
            {
                // _licenses is read here without _mutex. Any exception from a concurrent write is
                // swallowed and null is returned.
                if (_licenses.ContainsKey(product))
                    return _licenses[product];
            }
            catch
            {
            }

            return null;
        }

        /// <summary>
        /// Mode of the license attached to this object.
        /// </summary>
        /// <param name="product"><see cref="Product"/></param> 
        public static Mode LicenseMode(Product product)
        {
            try
            {
                var license = License(product);
                // If the license is null, casting the null Mode? throws. The catch turns that into
                // Compact, so unknown products read as Compact.
                return (Mode)(license?.Mode);
            }
            catch
            {
            }

            return Mode.Compact;
        }

        #endregion

        #region Types

        /// <summary>
        /// License that stands for "no license".
        /// </summary>
        private class EmptyLicenseGeneric : ILicenseGeneric
        {
            /// <summary>
            /// Mode defaults to 0, which is Compact, so a new EmptyLicenseGeneric always means "no
            /// license".
            /// </summary>
            public Mode Mode { get; set; }

            public string DisplayString { get; set; }

            public Dictionary<string, object> AdditionalInformation { get; set; } = new Dictionary<string, object>();
        }

        /// <summary>
        /// Modes a license can be in.
        /// </summary>
        public enum Mode
        {
            /// <summary>
            /// Compact is 0 and means "not licensed". Every validity check compares against it, so
            /// its value must stay 0.
            /// </summary>
            Compact = 0,
            Developer = 1,
            Demo = 2,
            Partner = 3,
            Professional = 4,
        }

        /// <summary>
        /// Products handled by this license model.
        /// </summary>
        public enum Product
        {
            /// <summary>
            /// These values may be used by ILicenseHardware implementations when looking up
            /// licenses. Renumbering existing entries could therefore change which license is
            /// requested.
            /// </summary>
            Protection = 0,
            ToolLibrary = 1,
            CNCArchive = 2,
            Logistic = 3,
            Process = 4,
            RCTool = 5,
            Reporting = 6,
            Presetting = 7,
            DBManager = 8,
            MeasureEquipment = 9,
            AssortmentSystem = 10,
            EnterpriceResourcePlanning = 11,
            ToolDispenser = 12,
            RMP = 13,
            CAM_CATIA_MILLING = 14,
            CAM_EdgeCAM_MILLING = 15,
            CAM_HyperMill_MILLING = 16,
            CAM_Mastercam_MILLING = 17,
            CAM_NX_MILLING = 18,
            CAM_ProNC_MILLING = 19,
            CAM_SolidCAM_MILLING = 20,
            CAM_TopSolidCAM_MILLING = 21,
            CAM_Vericut_MILLING = 22,
            CAM_Esprit_MILLING = 23,
            CAM_Esprit_TNG_MILLING = 24,
            CAM_TEBIS_MILLING = 25,
            CAM_CATIA_TURNING = 26,
            CAM_EdgeCAM_TURNING = 27,
            CAM_HyperMill_TURNING = 28,
            CAM_Mastercam_TURNING = 29,
            CAM_NX_TURNING = 30,
            CAM_ProNC_TURNING = 31,
            CAM_SolidCAM_TURNING = 32,
            CAM_TopSolidCAM_TURNING = 33,
            CAM_Vericut_TURNING = 34,
            CAM_Esprit_TURNING = 35,
            CAM_TEBIS_TURNING = 36,
            CAM_Esprit_TNG_TURNING = 37,
        }

        #endregion
    }
}
