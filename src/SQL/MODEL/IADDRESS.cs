namespace SidusisCoverage.SQL.MODEL
{
    /// <summary>
    /// What a reference address and a coverage point have in common: the place they name.
    /// </summary>
    public interface IADDRESS
    {
        string GMINA { get; }
        string KOD_GMINY { get; }
        string MIEJSCOWOSC { get; }
        string KOD_MIEJSCOWOSC { get; }
        string ULICA { get; }
        string KOD_ULICA { get; }
        string NR_DOMU { get; }
    }
}
