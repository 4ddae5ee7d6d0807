/*
 * Entity shapes for three tables: reference addresses read from the register files, the operator's
 * coverage points, and a difference record that carries only its key. Reference addresses are
 * keyed by locality code, street code and house number together, so one house number may repeat
 * across streets; coverage points are keyed by their identifier alone.
 */
using Microsoft.EntityFrameworkCore;

namespace SidusisCoverage.Model.SQL
{
    /// <summary>
    /// Reference address of the register; one address is stored once (INSERT OR IGNORE in
    /// SqliteQuery relies on the unique key).
    /// </summary>
    [Index(nameof(KOD_MIEJSCOWOSC), nameof(KOD_ULICA), nameof(NR_DOMU), IsUnique = true)]
    public class ADDRESS_REFERENCE
    {
        public int ID { get; set; }
        /// <summary>
        /// Must hold digits only: DictionaryViewModel parses it with int.Parse as the TERC code, so
        /// "0201011" becomes 201011, and 201011 / 100000 gives voivodeship 2.
        /// </summary>
        public string KOD_GMINY { get; set; }
        public string GMINA { get; set; }
        /// <summary>
        /// Also parsed with int.Parse when localities are grouped, so leading zeros drop and an
        /// empty value throws.
        /// </summary>
        public string KOD_MIEJSCOWOSC { get; set; }
        public string MIEJSCOWOSC { get; set; }
        /// <summary>
        /// Empty or null marks an address without a street; such rows count toward a locality's
        /// HAS_NO_STREETS and never produce a street entry.
        /// </summary>
        public string KOD_ULICA { get; set; }
        public string ULICA { get; set; }
        public string NR_DOMU { get; set; }
        public double SZEROKOSC { get; set; }
        public double DLUGOSC { get; set; }
        public bool ISHIDDEN { get; set; }
        public bool ISNEW { get; set; }
    }

    /// <summary>
    /// Coverage point of the operator; the identifier is unique (INSERT OR REPLACE in SqliteQuery
    /// relies on it).
    /// </summary>
    [Index(nameof(IDENTYFIKATOR), IsUnique = true)]
    public class ADDRESS_SIDUSIS
    {
        public int ID { get; set; }
        public int ONLINE_ID { get; set; }
        public string DATE_UPDATED { get; set; }
        public string DATE_CREATED { get; set; }
        public bool IS_REAL_RANGE { get; set; }
        public bool ISONLINE { get; set; }
        public bool ISTOREMOVE { get; set; }
        public bool ISEXPORT { get; set; }
        public bool ISNEW { get; set; }
        public string OPERATOR { get; set; }
        public bool DETALICZNA { get; set; }
        public bool HURTOWA { get; set; }
        public int UPLINK { get; set; }
        public int DOWNLINK { get; set; }
        public string TECHNOLOGIA { get; set; }
        public string MEDIUM_TRANS { get; set; }
        public double SZEROKOSC { get; set; }
        public double DLUGOSC { get; set; }
        public string NR_DOMU { get; set; }
        public string KOD_ULICA { get; set; }
        public string ULICA { get; set; }
        public string KOD_MIEJSCOWOSC { get; set; }
        public string MIEJSCOWOSC { get; set; }
        public string KOD_GMINY { get; set; }
        public string KOD_POWIAT { get; set; }
        public string IDENTYFIKATOR { get; set; }
        public string DANE_TYP { get; set; }
    }

    public class ADDRESS_DIFFERENCE
    {
        public int ID { get; set; }
    }
}
