/*
 * Wraps CodeMeter dongle access and the Wupi license calls behind the ILicenseHardware contract,
 * mapping each WTLicense.Product to a numeric product code under one fixed firm code. The
 * constructor starts an endless background worker and then builds the shared `state`, which
 * records whether the Protection license marks this installation as Invalid, Developer or Regular.
 * That worker rebuilds the same `state` after each CmCheckEvents call, so the worker and the
 * constructor's callers read and write it from different threads. OccupyLicense and ReleaseLicense
 * refuse to act while `state` is Invalid, and every license object's Mode is derived from that
 * state when it is built.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Management;
using CodeMeter;
using WupiEngine;

namespace GalviDex.Protection.detail.CodeMeter
{
    /// <summary>
    /// Implementation of the CodeMeter license hardware. Only the Wupi product codes from
    /// `_licenses` and the firm code `FirmCode` are ever queried.
    /// </summary>
    internal sealed class Hardware : ILicenseHardware
    {
        /// <summary>
        /// Numeric product codes passed to Wupi. Base products step by 10 from 10000 and by 10 from
        /// 10100. Each CAM turning code is its milling code plus one, for example CAM_CATIA_MILLING
        /// 10200 and CAM_CATIA_TURNING 10201.
        /// </summary>
        private enum ProductCode
        {
            Protection = 10000,
            ToolLibrary = 10010,
            CNCArchive = 10020,
            Logistic = 10030,
            Process = 10040,
            RCTool = 10050,
            Presetting = 10100,
            DBManager = 10110,
            MeasureEquipment = 10120,
            AssortmentSystem = 10130,
            EnterpriceResourcePlanning = 10140,
            ToolDispenser = 10150,
            Reporting = 10160,
            RMP = 10170,

            CAM_CATIA_MILLING = 10200,
            CAM_EdgeCAM_MILLING = 10210,
            CAM_HyperMill_MILLING = 10220,
            CAM_Mastercam_MILLING = 10230,
            CAM_NX_MILLING = 10240,
            CAM_ProNC_MILLING = 10250,
            CAM_SolidCAM_MILLING = 10260,
            CAM_TopSolidCAM_MILLING = 10270,
            CAM_Vericut_MILLING = 10280,
            CAM_Esprit_MILLING = 10290,
            CAM_TEBIS_MILLING = 10300,
            CAM_Esprit_TNG_MILLING = 10310,

            CAM_CATIA_TURNING = 10201,
            CAM_EdgeCAM_TURNING = 10211,
            CAM_HyperMill_TURNING = 10221,
            CAM_Mastercam_TURNING = 10231,
            CAM_NX_TURNING = 10241,
            CAM_ProNC_TURNING = 10251,
            CAM_SolidCAM_TURNING = 10261,
            CAM_TopSolidCAM_TURNING = 10271,
            CAM_Vericut_TURNING = 10281,
            CAM_Esprit_TURNING = 10291,
            CAM_TEBIS_TURNING = 10301,
            CAM_Esprit_TNG_TURNING = 10311,
        }

        /// <summary>
        /// Firm code set on every CmAccess2 request and embedded in each license DisplayString.
        /// </summary>
        private static readonly uint FirmCode = 6000539;

        /// <summary>
        /// Runs HardwareChangeCheck for the lifetime of the process. No cancellation or completion
        /// handler is attached.
        /// </summary>
        private readonly BackgroundWorker _hwChangeCheckWorker = null;
        /// <summary>
        /// Lookup from public product to Wupi code. A product missing here makes the indexer throw
        /// KeyNotFoundException, which ExistLicense turns into false.
        /// </summary>
        private readonly Dictionary<WTLicense.Product, ProductCode> _licenses =
            new Dictionary<WTLicense.Product, ProductCode>()
            {
                { WTLicense.Product.Protection,                  ProductCode.Protection },
                { WTLicense.Product.ToolLibrary,                 ProductCode.ToolLibrary  },
                { WTLicense.Product.CNCArchive,                  ProductCode.CNCArchive  },
                { WTLicense.Product.Logistic,                    ProductCode.Logistic  },
                { WTLicense.Product.Process,                     ProductCode.Process  },
                { WTLicense.Product.RCTool,                      ProductCode.RCTool  },
                { WTLicense.Product.Presetting,                  ProductCode.Presetting },
                { WTLicense.Product.DBManager,                   ProductCode.DBManager  },
                { WTLicense.Product.MeasureEquipment,            ProductCode.MeasureEquipment },
                { WTLicense.Product.AssortmentSystem,            ProductCode.AssortmentSystem },
                { WTLicense.Product.EnterpriceResourcePlanning,  ProductCode.EnterpriceResourcePlanning },
                { WTLicense.Product.ToolDispenser,               ProductCode.ToolDispenser  },
                { WTLicense.Product.Reporting,                   ProductCode.Reporting  },
                { WTLicense.Product.RMP,                         ProductCode.RMP },

                { WTLicense.Product.CAM_CATIA_MILLING,           ProductCode.CAM_CATIA_MILLING },
                { WTLicense.Product.CAM_EdgeCAM_MILLING,         ProductCode.CAM_EdgeCAM_MILLING },
                { WTLicense.Product.CAM_HyperMill_MILLING,       ProductCode.CAM_HyperMill_MILLING },
                { WTLicense.Product.CAM_Mastercam_MILLING,       ProductCode.CAM_Mastercam_MILLING },
                { WTLicense.Product.CAM_NX_MILLING,              ProductCode.CAM_NX_MILLING },
                { WTLicense.Product.CAM_ProNC_MILLING,           ProductCode.CAM_ProNC_MILLING },
                { WTLicense.Product.CAM_SolidCAM_MILLING,        ProductCode.CAM_SolidCAM_MILLING },
                { WTLicense.Product.CAM_TopSolidCAM_MILLING,     ProductCode.CAM_TopSolidCAM_MILLING },
                { WTLicense.Product.CAM_Vericut_MILLING,         ProductCode.CAM_Vericut_MILLING },
                { WTLicense.Product.CAM_Esprit_MILLING,          ProductCode.CAM_Esprit_MILLING },
                { WTLicense.Product.CAM_Esprit_TNG_MILLING,      ProductCode.CAM_Esprit_TNG_MILLING },
                { WTLicense.Product.CAM_TEBIS_MILLING,           ProductCode.CAM_TEBIS_MILLING },

                { WTLicense.Product.CAM_CATIA_TURNING,           ProductCode.CAM_CATIA_TURNING },
                { WTLicense.Product.CAM_EdgeCAM_TURNING,         ProductCode.CAM_EdgeCAM_TURNING },
                { WTLicense.Product.CAM_HyperMill_TURNING,       ProductCode.CAM_HyperMill_TURNING },
                { WTLicense.Product.CAM_Mastercam_TURNING,       ProductCode.CAM_Mastercam_TURNING },
                { WTLicense.Product.CAM_NX_TURNING,              ProductCode.CAM_NX_TURNING },
                { WTLicense.Product.CAM_ProNC_TURNING,           ProductCode.CAM_ProNC_TURNING },
                { WTLicense.Product.CAM_SolidCAM_TURNING,        ProductCode.CAM_SolidCAM_TURNING },
                { WTLicense.Product.CAM_TopSolidCAM_TURNING,     ProductCode.CAM_TopSolidCAM_TURNING },
                { WTLicense.Product.CAM_Vericut_TURNING,         ProductCode.CAM_Vericut_TURNING },
                { WTLicense.Product.CAM_Esprit_TURNING,          ProductCode.CAM_Esprit_TURNING },
                { WTLicense.Product.CAM_TEBIS_TURNING,           ProductCode.CAM_TEBIS_TURNING },
                { WTLicense.Product.CAM_Esprit_TNG_TURNING,      ProductCode.CAM_Esprit_TNG_TURNING },
            };

        /// <summary>
        /// Create instance of CodeMeter license hardware activator.
        /// </summary>
        public Hardware()
        {
            // The worker is started before InitInternalState runs here, so both threads can be
            // rebuilding `state` at the same time.
            _hwChangeCheckWorker = new BackgroundWorker { WorkerReportsProgress = true };
            _hwChangeCheckWorker.DoWork += HardwareChangeCheck;

            _hwChangeCheckWorker.RunWorkerAsync();

            try
            {
                InitInternalState();
            }
            catch
            {
                // Any exception during the first initialisation leaves the object usable but
                // Invalid, so OccupyLicense returns null and ReleaseLicense returns false until
                // the worker or ExistLicense rebuilds the state.
                state.state = State.States.Invalid;
                state.license = null;
            }
        }

        /// <summary>
        /// Retrieve hardware version.
        /// </summary>
        /// <returns>Version of the CodeMeter Runtime, or null if no access was possible.</returns>
        public override Version HardwareVersion()
        {
            Version version = null;
            // Opens a LocalLan session for the firm code only to read the runtime version, and
            // releases it right away. No session means the result stays null.
            Api a = new Api();
            CmAccess2 cmAccess = new CmAccess2();
            cmAccess.FirmCode = FirmCode;
            HCMSysEntry session = a.CmAccess2(CmAccessOption.LocalLan, cmAccess);
            if (session != null)
            {
                version = a.CmGetVersion(session);

                a.CmRelease(session);
            }
            return version;
        }

        /// <summary>
        /// Retrieve hardware information.
        /// </summary>
        /// <returns>Dictionary of hardware ids and display strings as keys, client information as values.</returns>
        public override Dictionary<string, HardwareInformation> HardwareInformation()
        {
            // Boxes are keyed by serial number string, so two entries with the same serial would
            // leave only the last one. With no session or no boxes, an empty dictionary is
            // returned.
            Dictionary<string, HardwareInformation> Info = new Dictionary<string, HardwareInformation>();
            Api a = new Api();
            CmAccess2 cmAccess = new CmAccess2();
            cmAccess.FirmCode = FirmCode;
            HCMSysEntry session = a.CmAccess2(CmAccessOption.LocalLan, cmAccess);
            if (session != null)
            {
                CmBoxInfo[] boxes = a.CmGetBoxes(session, CmGetBoxesOption.AllPorts);
                if (boxes != null)
                {
                    foreach (var x in boxes)
                    {
                        HardwareInformation v = QueryHardwareInformation(x);
                        Info[v.DisplayString] = v;
                    }
                }

                a.CmRelease(session);
            }
            return Info;
        }

        /// <summary>
        /// Check if a specific license is installed.
        /// </summary>
        public override bool ExistLicense(WTLicense.Product section)
        {
            try
            {
                // An unmapped product throws here and is caught below, giving false.
                ProductCode code = _licenses[section];
                if (Wupi.CheckLicense((int)code))
                {
                    // The license is freed immediately, so this is only a probe and leaves nothing
                    // held for the caller.
                    Wupi.FreeLicense((int)code);
                    try
                    {
                        // The Protection exclusion is required because InitInternalState itself
                        // calls ExistLicense(Protection); without it an Invalid state would
                        // recurse without end. A later successful check of any other product gives
                        // initialisation another chance.
                        if (state.state == State.States.Invalid && section != WTLicense.Product.Protection)
                        {
                            InitInternalState();
                        }
                    }
                    catch { }
                    // True is returned even if that re-initialisation throws, because its
                    // exception is swallowed.
                    return true;
                }
            }
            catch
            {
            }
            return false;
        }

        /// <summary>
        /// Aquire a out of the specific license
        /// </summary>
        /// <param name="section">License the accuirer has to belong to.</param>
        /// <returns></returns>
        public override ILicenseGeneric OccupyLicense(WTLicense.Product section)
        {
            // Nothing is acquired while the Protection state is Invalid.
            if (state.state == State.States.Invalid)
            {
                return null;
            }
            // The generic license keeps the Wupi license taken by RetrieveGenericLicense's
            // CheckLicense, and only ReleaseLicense frees it. CNCArchive and Logistic results are
            // rewrapped in their specific types, and other products are returned as the generic
            // object.
            ILicenseGeneric license = RetrieveGenericLicense(section);
            if (license != null)
            {
                switch (section)
                {
                    case WTLicense.Product.CNCArchive:
                        license = RetrieveCNCArchiveLicense((CodeMeterLicenseGeneric)license);
                        break;
                    case WTLicense.Product.Logistic:
                        license = RetrieveLogisticLicense((CodeMeterLicenseGeneric)license);
                        break;
                    default:
                        break;
                }
            }

            return license;
        }

        /// <summary>
        /// Release previously acquired license.
        /// </summary>
        /// <param name="license">License which was acquired previously.</param>
        /// <returns>Indicator wether the license was successfully returned.</returns>
        public override bool ReleaseLicense(ILicenseGeneric license)
        {
            if (state.state == State.States.Invalid)
            {
                return false;
            }
            // A null argument casts to null and reaches the explicit throw. A non-null object of
            // another type throws InvalidCastException instead.
            ILicenseCodeMeter csLicense = (ILicenseCodeMeter)license;
            if (csLicense == null)
            {
                throw new Exception("invalid license!");
            }
            // Frees by product code, so the result reflects whatever Wupi reports for that code.
            return Wupi.FreeLicense(csLicense.ProductCode);
        }

        /// <summary>
        /// Update the internal state to recent values.
        /// </summary>
        private void InitInternalState()
        {
            // The state is reset first, so any early return below leaves it Invalid with no
            // license.
            state.state = State.States.Invalid;
            state.license = null;
            int code = (int)_licenses[WTLicense.Product.Protection];
            if (ExistLicense(WTLicense.Product.Protection) == false)
            {
                return;
            }
            // ExistLicense freed its probe, so Protection is checked out again here.
            if (Wupi.CheckLicense(code) == false)
            {
                return;
            }
            // At this point state.state is still Invalid, so this first license gets Mode Compact.
            // It is used only to read LicenseType.
            state.license = RetrieveGenericLicense(WTLicense.Product.Protection);
            if (state.license == null)
            {
                state.state = State.States.Invalid;
                return;
            }
            // Bit 0 of LicenseType selects Developer: 3 & 1 = 1 gives Developer, 2 & 1 = 0 gives
            // Regular. A missing LicenseType entry throws KeyNotFoundException here, leaving state
            // Invalid.
            if (((int)state.license.AdditionalInformation[QueryInfoOption.LicenseType.ToString()] & 1) == 1)
            {
                state.state = State.States.Developer;
            }
            else
            {
                state.state = State.States.Regular;
            }
            // Rebuilt after state.state is set so the stored license carries the Developer or
            // Regular-derived mode instead of Compact.
            state.license = RetrieveGenericLicense(WTLicense.Product.Protection);
        }

        /// <summary>
        /// Query and serialize all information provided by CodeMeter Runtime.
        /// </summary>
        /// <param name="id">License id to request information about.</param>
        /// <returns>All available information about the specified license.</returns>
        private Dictionary<string, object> QueryInformation(int id)
        {
            // Builds a name-to-value map keyed by QueryInfoOption names. Options whose query fails
            // are simply absent, so readers must expect missing keys.
            Dictionary<string, object> info = new Dictionary<string, object>();

            // Helper lambda to abstract away -1 as a "something went wrong" return code
            void AddValidInfo(QueryInfoOption opt, Func<int, object> fn)
            {
                // Wupi reports failure as -1. Such options get no entry at all, not a null value.
                int ret = Wupi.QueryInfo(id, opt);
                if (ret != -1)
                {
                    info[opt.ToString()] = fn.Invoke(ret);
                }
            }

            AddValidInfo(QueryInfoOption.ProductCode, (opt) => opt);
            AddValidInfo(QueryInfoOption.LicenseType, (opt) => opt);
            AddValidInfo(QueryInfoOption.Quantity, (opt) => opt);
            AddValidInfo(QueryInfoOption.LicensingModel, (opt) => opt);
            // Reinterprets the signed result as unsigned, for example -2 becomes 4294967294. The
            // value 0xFFFFFFFF can never appear because -1 is filtered first.
            AddValidInfo(QueryInfoOption.ControllerId, (opt) => unchecked((uint)opt));
            // Treated as seconds from the current moment, so the stored time depends on when the
            // query ran.
            AddValidInfo(QueryInfoOption.TimeRunning, (opt) => DateTime.Now.AddSeconds(opt));
            // Dates are seconds since 2000-01-01 00:00: for example 86400 gives 2000-01-02.
            AddValidInfo(QueryInfoOption.ReleaseDate, (opt) => new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(opt));
            AddValidInfo(QueryInfoOption.ExpireDate, (opt) => new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(opt));
            AddValidInfo(QueryInfoOption.DeliveryDate, (opt) => new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(opt));
            AddValidInfo(QueryInfoOption.UpdateExpireDate, (opt) => new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(opt));
            AddValidInfo(QueryInfoOption.SupportExpires, (opt) => new DateTime(2000, 1, 1, 0, 0, 0).AddSeconds(opt));
            // This option is stored as the LicenseType enum name for the returned number, not as a
            // date.
            AddValidInfo(QueryInfoOption.UpgradeExpireDate, (opt) => ((LicenseType)opt).ToString());

            return info;
        }

        /// <summary>
        /// Returns null when Wupi refuses the product. Otherwise the license stays checked out by
        /// this CheckLicense call.
        /// </summary>
        private CodeMeterLicenseGeneric RetrieveGenericLicense(WTLicense.Product section)
        {
            int code = (int)_licenses[section];
            if (Wupi.CheckLicense(code) == false)
            {
                return null;
            }

            CodeMeterLicenseGeneric obj = new CodeMeterLicenseGeneric();
            obj.ProductCode = code;

            // Mode depends on the shared state. Regular licenses are refined per product: a
            // positive ReleaseDate means Partner, otherwise a positive TimeRunning means Demo,
            // otherwise Professional. A -1 error result is not positive and so falls through to
            // Professional. Invalid gives Compact.
            switch (state.state)
            {
                case State.States.Developer:
                    obj.Mode = WTLicense.Mode.Developer;
                    break;
                case State.States.Regular:
                    if (Wupi.QueryInfo(code, QueryInfoOption.ReleaseDate) > 0)
                    {
                        obj.Mode = WTLicense.Mode.Partner;
                    }
                    else if (Wupi.QueryInfo(code, QueryInfoOption.TimeRunning) > 0)
                    {
                        obj.Mode = WTLicense.Mode.Demo;
                    }
                    else
                    {
                        obj.Mode = WTLicense.Mode.Professional;
                    }
                    break;
                default:
                    obj.Mode = WTLicense.Mode.Compact;
                    break;
            }

            obj.AdditionalInformation = QueryInformation(code);
            // Format is controller:firm:code:product, for example controller 123 and Protection
            // give "123:6000539:10000:Protection". A ControllerId query that failed leaves no key,
            // and this indexer then throws.
            obj.DisplayString = obj.AdditionalInformation[QueryInfoOption.ControllerId.ToString()]?.ToString() + ":" +
                FirmCode.ToString() + ":" +
                code.ToString() + ":" +
                section.ToString();

            return obj;
        }

        /// <summary>
        /// Marks a module license when the product's LicenseType query returns exactly 1. Any other
        /// value, including -1, gives false.
        /// </summary>
        private CodeMeterLicenseCNCArchive RetrieveCNCArchiveLicense(CodeMeterLicenseGeneric generic)
        {
            return new CodeMeterLicenseCNCArchive(generic)
            {
                IsModule = Wupi.QueryInfo(generic.ProductCode, QueryInfoOption.LicenseType) == 1
            };
        }

        /// <summary>
        /// Sites is the raw LicenseType result, so a failed query yields -1.
        /// </summary>
        private CodeMeterLicenseLogistic RetrieveLogisticLicense(CodeMeterLicenseGeneric generic)
        {
            return new CodeMeterLicenseLogistic(generic)
            {
                Sites = Wupi.QueryInfo(generic.ProductCode, QueryInfoOption.LicenseType)
            };
        }

        /// <summary>
        /// Query all available information about specified box and store it 
        /// into appropriate structures.
        /// </summary>
        /// <param name="info">Box to retrieve the information from.</param>
        /// <returns>Structure containing the requested information.</returns>
        private HardwareInformation QueryHardwareInformation(CmBoxInfo info)
        {
            // Serial number serves both as the display string and as the key used by
            // HardwareInformation.
            HardwareInformation x;
            x.DisplayString = info.SerialNumber.ToString();
            x.AdditionalInformation = new Dictionary<string, object>();
            x.AdditionalInformation["MajorVersion"] = info.MajorVersion;
            x.AdditionalInformation["MinorVersion"] = info.MinorVersion;
            x.AdditionalInformation["BoxMask"] = info.BoxMask;
            x.AdditionalInformation["SerialNumber"] = info.SerialNumber;
            x.AdditionalInformation["BoxKeyId"] = info.BoxKeyId;
            x.AdditionalInformation["UserKeyId"] = info.UserKeyId;
            return x;
        }

        /// <summary>
        /// Mutable struct held in a field. Assignments such as state.state = ... change the field
        /// in place, which is why InitInternalState can update it member by member.
        /// </summary>
        internal struct State
        {
            public enum States
            {
                Invalid,
                Developer,
                Regular
            }

            public States state;
            public ILicenseGeneric license;
        }
        /// <summary>
        /// Shared between the constructor, the public methods and the background worker without any
        /// locking.
        /// </summary>
        private State state = new State();

        /// <summary>
        /// Async function for hardware/system changed queries.
        /// </summary>
        private void HardwareChangeCheck(object sender, DoWorkEventArgs e)
        {
            // Loops forever: after each CmCheckEvents return the state is rebuilt and listeners
            // are notified. Both steps swallow exceptions so the loop never ends on an error.
            Api a = new Api();
            while (true)
            {
                a.CmCheckEvents(CmCheckEventsOption.CheckAll);
                try
                {
                    // If this throws after a license was retrieved, state.state stays Invalid
                    // while state.license may still hold that object, because this catch does not
                    // clear it.
                    InitInternalState();
                }
                catch
                {
                }
                try
                {
                    // Fired after every pass, whether or not the state actually changed.
                    EmitHardwareChanged();
                }
                catch
                {

                }
            }
        }

        /// <summary>
        /// Static presence test: true when a LocalLan session for the firm code can be opened. The
        /// session is released immediately, so nothing stays open.
        /// </summary>
        public static bool CheckForHardware()
        {
            Api a = new Api();
            CmAccess2 cmAccess = new CmAccess2();
            HCMSysEntry session = null;
            cmAccess.FirmCode = FirmCode;
            session = a.CmAccess2(CmAccessOption.LocalLan, cmAccess);
            if (session != null)
            {
                a.CmRelease(session);
                return true;
            }
            return false;
        }
    }
}
