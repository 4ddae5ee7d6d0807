namespace SidusisCoverage.Model
{
    /// <summary>
    /// One line of a job's error report: row of the sent file, identifier of the point, column
    /// and the error, in that order.
    /// </summary>
    public class NETWORK_RANGE_ERROR
    {
        public int WIERSZ { get; set; }
        public string IDENTYFIKATOR { get; set; }
        public string KOLUMNA { get; set; }
        public string BLAD { get; set; }
    }
}
