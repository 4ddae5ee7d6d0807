namespace SidusisCoverage.Enums
{
    /// <summary>
    /// Klasa opisująca typ pozycji TERYT
    /// </summary>
    public enum TERYT_TYPE
    {
        /// <summary>
        /// Wszystkie typy ddres
        /// </summary>
        ALL,
        /// <summary>
        /// Typ Województwo
        /// </summary>
        VOIVODESHIP,
        /// <summary>
        /// Typ Powiat
        /// </summary>
        COUNTY,
        /// <summary>
        /// Typ Gmina
        /// </summary>
        MUNICIPALITY,
        /// <summary>
        /// Typ Miejscowość 
        /// </summary>
        CITY,
        /// <summary>
        /// Typ Ulica
        /// </summary>
        STREET,
    }
}
