namespace SidusisCoverage.Enums
{
    /// <summary>
    /// Filters for the map view, grouped by prefix: SIDUSIS_ for coverage points, REFERENCE_ for
    /// register addresses, DIFFERENCE_ for missing addresses. Several Description labels repeat
    /// across groups, such as "WSZYTSKIE", "NOWE", "POPRZEDNIE" and "WYBRANE", so a label alone
    /// never identifies a member; the group must be known too. No values are explicit, so each
    /// member's number follows declaration order, and inserting or reordering members changes the
    /// numbers of all later ones.
    /// </summary>
    public enum VIEW_TYPE
    {
        /// <summary>
        /// Wszystkie punkty
        /// </summary>
        [System.ComponentModel.Description("WSZYTSKIE")]
        SIDUSIS_ALL,
        /// <summary>
        /// Nowe punkty
        /// </summary>
        [System.ComponentModel.Description("NOWE")]
        SIDUSIS_NEW,
        /// <summary>
        /// Stare punkty
        /// </summary>
        [System.ComponentModel.Description("POPRZEDNIE")]
        SIDUSIS_OLD,
        /// <summary>
        /// Punkty w zasięgu rzeczywistym
        /// </summary>
        [System.ComponentModel.Description("ZASIĘG RZECZYWISTY")]
        SIDUSIS_REAL_RANGE,
        /// <summary>
        /// Punkty w zasięgu teoretycznym
        /// </summary>
        [System.ComponentModel.Description("ZASIĘG TEORETYCZNY")]
        SIDUSIS_REAL_RANGE_NOT,
        /// <summary>
        /// Punkty hurtowe
        /// </summary>
        [System.ComponentModel.Description("HURTOWA")]
        SIDUSIS_WHOLESALE,
        /// <summary>
        /// Punkty lokalne
        /// </summary>
        [System.ComponentModel.Description("LOKALNE")]
        SIDUSIS_LOCAL,
        /// <summary>
        /// Punkty online
        /// </summary>
        [System.ComponentModel.Description("ONLINE")]
        SIDUSIS_ONLINE,
        /// <summary>
        /// Punkty do usuniecia
        /// </summary>
        [System.ComponentModel.Description("DO USUNIĘCIA")]
        SIDUSIS_TOREMOVE,
        /// <summary>
        /// Punkty wybrane
        /// </summary>
        [System.ComponentModel.Description("WYBRANE")]
        SIDUSIS_SELECTED,
        /// <summary>
        /// Adresy wszystkie
        /// </summary>
        [System.ComponentModel.Description("WSZYTSKIE")]
        REFERENCE_ALL,
        /// <summary>
        /// Adresy ukryte
        /// </summary>
        [System.ComponentModel.Description("UKRYTE")]
        REFERENCE_HIDDEN,
        /// <summary>
        /// Adresy nieukryte
        /// </summary>
        [System.ComponentModel.Description("NIE UKRYTE")]
        REFERENCE_HIDDEN_NOT,
        /// <summary>
        /// Adresy nowe
        /// </summary>
        [System.ComponentModel.Description("NOWE")]
        REFERENCE_NEW,
        /// <summary>
        /// Adresy poprzednie
        /// </summary>
        [System.ComponentModel.Description("POPRZEDNIE")]
        REFERENCE_OLD,
        /// <summary>
        /// Adresy wybrane
        /// </summary>
        [System.ComponentModel.Description("WYBRANE")]
        REFERENCE_SELECTED,
        /// <summary>
        /// Adresy brakujące wszystkie
        /// </summary>
        [System.ComponentModel.Description("WSZYTSKIE")]
        DIFFERENCE_ALL,
        /// <summary>
        /// Adresy brakujące wybrane
        /// </summary>
        [System.ComponentModel.Description("WYBRANE")]
        DIFFERENCE_SELECTED,
    }
}
