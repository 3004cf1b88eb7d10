/*
 * Tests that the licence layer degrades without licences: WTLicense refuses to occupy any product
 * and reports Compact mode, CodeMeter Hardware reports no hardware or licence, the AxProtector
 * user hooks return neutral answers, and plug-in attributes and descriptors give back what they
 * were built with.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using GalviDex.Protection;
using GalviDex.Protection.detail.CodeMeter;
using GalviDex.WTPlugins;
using Xunit;

namespace GalviDex.Tests
{
    public class LicenseTests
    {
        [Fact]
        public void BehindARefusingLicenceServerEveryProductStaysCompact()
        {
            // Protection yields no licence object at all, while ToolLibrary still yields one in
            // Compact mode even though occupying it failed.
            Assert.False(WTLicense.OccupyLicense(WTLicense.Product.Protection));
            Assert.Null(WTLicense.License(WTLicense.Product.Protection));
            Assert.False(WTLicense.OccupyLicense(WTLicense.Product.ToolLibrary));
            Assert.Equal(WTLicense.Mode.Compact, WTLicense.License(WTLicense.Product.ToolLibrary).Mode);
            // With every product refused, OccupyLicenses counts 0.
            Assert.Equal(0, WTLicense.OccupyLicenses(WTLicense.Product.CNCArchive, WTLicense.Product.Logistic));
            Assert.False(WTLicense.ExistLicense(WTLicense.Product.ToolLibrary));
            // Releasing a product that was never occupied still returns true.
            Assert.True(WTLicense.ReleaseLicense(WTLicense.Product.ToolLibrary));
            // ReleaseAllLicenses returns the size of the Licenses collection.
            Assert.Equal(WTLicense.Licenses.Count, WTLicense.ReleaseAllLicenses());
            WTLicense.AbandonAllLicenses();
            // After AbandonAllLicenses, the mode still reads Compact.
            Assert.Equal(WTLicense.Mode.Compact, WTLicense.LicenseMode(WTLicense.Product.CNCArchive));
            Assert.Null(WTLicense.HardwareVersion);
            Assert.Empty(WTLicense.HardwareInformation);
        }

        [Fact]
        public void AProductNeverOccupiedReadsCompact()
        {
            Assert.Null(WTLicense.License(WTLicense.Product.RMP));
            Assert.Equal(WTLicense.Mode.Compact, WTLicense.LicenseMode(WTLicense.Product.RMP));
        }

        [Fact]
        public void CodeMeterHardwareWithoutALicenceRefusesAndStaysInvalid()
        {
            // Created on a plain thread, off xunit's synchronisation context: the change loop's worker
            // waits for ever on a hardware event, as it does in the program.
            Hardware hardware = null;
            // Join blocks until the constructor has returned, so hardware is assigned before the
            // asserts read it.
            var creator = new System.Threading.Thread(() => hardware = new Hardware());
            creator.Start();
            creator.Join();
            Assert.False(Hardware.CheckForHardware());
            Assert.False(hardware.ExistLicense(WTLicense.Product.Protection));
            Assert.Null(hardware.OccupyLicense(WTLicense.Product.ToolLibrary));
            // A null licence is refused with false rather than throwing.
            Assert.False(hardware.ReleaseLicense(null));
            Assert.Null(hardware.HardwareVersion());
            Assert.Empty(hardware.HardwareInformation());
        }

        [Fact]
        public void AxProtectorHooksAnswerAsTheCodeSays()
        {
            var hooks = new UserMessage();
            var message = "3 licences";
            // The string is passed by value and strings are immutable, so the local keeps its text
            // whatever the hook does; the call only has to complete.
            hooks.StartupMessage(message);
            Assert.Equal("3 licences", message);
            hooks.SetAccessData(out Dictionary<string, object> values);
            Assert.Null(values);
            hooks.QueryAccessData(new Dictionary<string, object>());
            // Message code 42 with the "UserLicenseIsUsed" key answers DialogResult.None.
            Assert.Equal(DialogResult.None, hooks.ShowMessage(42, new Dictionary<string, object> { { "UserLicenseIsUsed", null } }));
        }

        [CustomDataNamespace("Tools.Custom")]
        private class Decorated { }

        /// <summary>
        /// The attribute sits only on the base class. Attribute.GetCustomAttribute searches
        /// ancestors by default, and the test asserts that the attribute is found through Derived.
        /// </summary>
        private class Derived : Decorated { }

        [Fact]
        public void PlugInDeclarationsReadBack()
        {
            var attribute = (CustomDataNamespaceAttribute)System.Attribute.GetCustomAttribute(typeof(Derived), typeof(CustomDataNamespaceAttribute));
            Assert.Equal("Tools.Custom", attribute.CustomDataNamespace);

            ICustomDataPropertyDescriptor descriptor = new CustomDataPropertyDescriptor("Tools.Custom", "Coating", typeof(string), "TiN");
            // All four values are compared as one array, so a single failure message shows them
            // together.
            Assert.Equal(new object[] { "Tools.Custom", "Coating", typeof(string), "TiN" },
                new object[] { descriptor.Namespace, descriptor.Name, descriptor.PropertyType, descriptor.DefaultValue });
        }
    }
}
