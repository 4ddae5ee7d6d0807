using Microsoft.EntityFrameworkCore;

namespace SidusisCoverage.SQL.MODEL
{
    /// <summary>
    /// Reference address shown in the main window. Hidden addresses (ISHIDDEN) stay out of the
    /// differences and the saved file.
    /// </summary>
    [Index(nameof(GMINA), nameof(MIEJSCOWOSC), nameof(ULICA))]
    public class BAZA_ADRESOWA : ADDRESS_POINT
    {
        public bool ISHIDDEN { get; set; }
    }
}
