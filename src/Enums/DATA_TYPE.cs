namespace SidusisCoverage.Enums
{
    /// <summary>
    /// Wyliczenie z typem danych
    /// </summary>
    public enum DATA_TYPE
    {
        /// <summary>
        /// Adresy referencujne.
        /// </summary>
        [System.ComponentModel.Description("ADRESY REFERENCYJNE")]
        REFERENCE,
        /// <summary>
        /// Nowe adresy. 
        /// </summary>
        [System.ComponentModel.Description("NOWE ADRESY REFERENCYJNE")]
        REFERENCE_NEW,
        /// <summary>
        /// Adresy Sidusis. 
        /// </summary>
        [System.ComponentModel.Description("ADRESY SIDUSIS")]
        SIDUSIS,
        /// <summary>
        /// Adresy Brakujące. 
        /// </summary>
        [System.ComponentModel.Description("ADRESY BRAKUJĄCE")]
        DIFFERENCE,
        /// <summary>
        /// Dane powiatu.
        /// </summary>
        [System.ComponentModel.Description("POWIAT")]
        COUNTY,
        /// <summary>
        /// Dane gminy.
        /// </summary>
        [System.ComponentModel.Description("GMINA")]
        MUNICIPALITY,
        /// <summary>
        /// Dane miejscowości.
        /// </summary>
        [System.ComponentModel.Description("MIEJSCOWOŚĆ")]
        CITY,
        /// <summary>
        /// Dane ulicy.
        /// </summary>
        [System.ComponentModel.Description("ULICA")]
        STREET,
        /// <summary>
        /// Dane TERYT.
        /// </summary>
        [System.ComponentModel.Description("TERYT")]
        TERYT,
        /// <summary>
        /// Nowy adres.
        /// </summary>
        [System.ComponentModel.Description("ADDRESS")]
        ADDRESS_NEW,
    }
}
