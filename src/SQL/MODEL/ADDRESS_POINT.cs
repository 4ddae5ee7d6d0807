namespace SidusisCoverage.SQL.MODEL
{
    /// <summary>
    /// What a reference address and a coverage point have in common: the place they name and
    /// where it lies.
    /// </summary>
    public abstract class ADDRESS_POINT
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
    }
}
