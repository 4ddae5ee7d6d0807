namespace SidusisCoverage.Model.SQL
{
    /// <summary>
    /// The program's configuration, one row.
    /// </summary>
    public class CONFIG
    {
        public int ID { get; set; }
        /// <summary>Differences are computed on start and after a partial import.</summary>
        public bool IS_ANALIZE_DIFF { get; set; }
        /// <summary>New points name the default operator; otherwise OPERATOR_TEXT.</summary>
        public bool IS_OPERATOR { get; set; }
        public string OPERATOR_TEXT { get; set; }
        public string DANE_TYP { get; set; }
        /// <summary>Prefix of new point identifiers; the counter is IDENTYFIKATOR_LAST.</summary>
        public string IDENTIFIKATOR_PREFIX { get; set; }
        public int IDENTYFIKATOR_LAST { get; set; }
        public bool IS_BACKUP { get; set; }
        public string BACKUP_FOLDER { get; set; }
        public string FOLDER_REFERENCE { get; set; }
        /// <summary>The TERYT dictionary comes from the SIDUSIS server rather than reference files.</summary>
        public bool API_IS_USE { get; set; }
    }
}
