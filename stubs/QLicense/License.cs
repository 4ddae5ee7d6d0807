// Stand-in for the QLicense licence library (not served here). It has no signature check of its
// own, so it refuses every licence: nothing that uses it can get past a licence check.
using System;

namespace QLicense
{
    /// <summary>Base of a product's licence type: what a verified licence would carry.</summary>
    public abstract class LicenseEntity
    {
        public string AppName { get; set; }
        public DateTime ExpiryDate { get; set; }
    }

    public static class LicenseVerifier
    {
        /// <summary>Always refuses: returns null with the reason.</summary>
        public static LicenseEntity Verify(Type licenseType, string licenseText, byte[] certificatePublicKey, out string reason)
        {
            reason = "Nie można zweryfikować podpisu licencji (biblioteka licencji zastępcza odrzuca każdą licencję).";
            return null;
        }
    }
}
