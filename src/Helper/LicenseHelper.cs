using QLicense;
using SoftwareSidusis;
using System;
using System.Configuration;
using System.IO;

namespace SidusisCoverage.Helper
{
    /// <summary>
    /// Checks the program's licence file with the licence library. Only a licence the library
    /// verifies, and that has not expired, lets the program start.
    /// </summary>
    public class LicenseHelper
    {
        public bool LicenseIsDemo { get; private set; }
        public bool LicenseIsTemporary { get; private set; }
        public string LicenseMessage { get; private set; }
        public DateTime LicenseDateExpired { get; private set; }

        /// <summary>
        /// The file named by the LicenseFile setting, or license.lic in the program's folder.
        /// </summary>
        public static string LicenseFile =>
            ConfigurationManager.AppSettings["LicenseFile"] is string file && file.Length > 0
                ? file : Path.Combine(AppContext.BaseDirectory, "license.lic");

        public bool ValidateLicense()
        {
            if (!File.Exists(LicenseFile))
            {
                LicenseMessage = $"Brak pliku licencji:\r\n{LicenseFile}";
                return false;
            }
            var license = LicenseVerifier.Verify(typeof(SidusisLicense), File.ReadAllText(LicenseFile), null, out string reason) as SidusisLicense;
            if (license == null)
            {
                LicenseMessage = $"Licencja jest nieprawidłowa.\r\n{reason}";
                return false;
            }
            LicenseDateExpired = license.ExpiryDate;
            LicenseIsDemo = license.IsDemo;
            LicenseIsTemporary = license.IsTemporary;
            if (LicenseDateExpired.Date < DateTime.Today)
            {
                LicenseMessage = $"Licencja wygasła {LicenseDateExpired.ToShortDateString()}.";
                return false;
            }
            LicenseMessage = string.Empty;
            return true;
        }
    }
}
