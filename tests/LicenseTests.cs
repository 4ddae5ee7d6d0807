/*
 * Checks that LicenseHelper refuses to validate both without a licence file and with a written
 * file holding only an expiry date and a demo flag, each case with its own message.
 */
using SidusisCoverage.Helper;
using System.IO;
using Xunit;

namespace SidusisCoverage.Tests
{
    /// <summary>App.Application_Startup's licence check (LicenseHelper).</summary>
    public class LicenseTests
    {
        [Fact]
        public void WithoutAVerifiedLicenceTheProgramDoesNotStart()
        {
            File.Delete(LicenseHelper.LicenseFile);
            var helper = new LicenseHelper();
            Assert.False(helper.ValidateLicense());
            Assert.StartsWith("Brak pliku licencji", helper.LicenseMessage);

            File.WriteAllText(LicenseHelper.LicenseFile, "<License><ExpiryDate>2099-12-31</ExpiryDate><IsDemo>false</IsDemo></License>");
            Assert.False(helper.ValidateLicense());
            Assert.StartsWith("Licencja jest nieprawidłowa", helper.LicenseMessage);
            // Removes the file so no later test finds it.
            File.Delete(LicenseHelper.LicenseFile);
        }
    }
}
