namespace SoftwareSidusis
{
    /// <summary>
    /// The program's licence type: what a verified licence file says beside its expiry date.
    /// </summary>
    public class SidusisLicense : QLicense.LicenseEntity
    {
        public bool IsDemo { get; set; }
        public bool IsTemporary { get; set; }
    }
}
