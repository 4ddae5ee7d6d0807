namespace SidusisCoverage.SQL.MODEL
{
    /// <summary>
    /// Coverage point of the SIDUSIS file. IS_NEW marks points added since the last export.
    /// </summary>
    public class ZASIEG_SIECI : ADDRESS_POINT
    {
        public string DANE_TYP { get; set; }
        public string IDENTYFIKATOR { get; set; }
        public string MEDIUM_TRANS { get; set; }
        public string TECHNOLOGIA { get; set; }
        public int DOWNLINK { get; set; }
        public int UPLINK { get; set; }
        public string RODZAJ_ZASIEGU { get; set; }
        public string HURTOWA { get; set; }
        public string DETALICZNA { get; set; }
        public string OPERATOR { get; set; }
        public bool IS_NEW { get; set; }
        public bool IS_EXPORT { get; set; }
    }
}
