using Microsoft.EntityFrameworkCore;

namespace SidusisCoverage.SQL.MODEL
{
    /// <summary>
    /// Reference address shown in the main window. Hidden addresses (ISHIDDEN) stay out of the
    /// differences and the saved file.
    /// </summary>
    [Index(nameof(GMINA), nameof(MIEJSCOWOSC), nameof(ULICA))]
    public class BAZA_ADRESOWA : IADDRESS
    {
        public int ID { get; set; }
        public string GMINA { get; set; }
        public string KOD_GMINY { get; set; }
        public string MIEJSCOWOSC { get; set; }
        public string KOD_MIEJSCOWOSC { get; set; }
        public string ULICA { get; set; }
        public string KOD_ULICA { get; set; }
        public string NR_DOMU { get; set; }
        public decimal SZEROKOSC { get; set; }
        public decimal DLUGOSC { get; set; }
        public bool ISHIDDEN { get; set; }
    }
}
