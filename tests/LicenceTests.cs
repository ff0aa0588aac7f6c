/*
 * Builds the licence object from GlobalLicenseData and the startup path. It checks that
 * initialisation finds no valid licence and offers a serial number of eight hex digits as the
 * installation code, and that activation rejects a product key.
 */
using System.Windows.Forms;
using NorroVo;
using SMARTBILLAMR;
using Xunit;

namespace MBusReader.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void LicenceCheckRefusesAndOffersAnInstallationCode()
        {
            var licence = new License(GlobalLicenseData.ProductName, GlobalLicenseData.ProductVersion, GlobalLicenseData.Productkey, Application.StartupPath);

            ReturnLicense result = licence.InitializeLicense("MBus Reader Tool");

            Assert.False(result.Status);
            Assert.Equal("No valid license", result.Description);
            Assert.Matches("Serial Number: [0-9A-F]{8}", result.ActivationCode);
            Assert.False(licence.ActivateKey("ABCDE-FGHIJ-KLMNO-PQRST-UVWXY", "MBus Reader Tool"));
        }
    }
}
