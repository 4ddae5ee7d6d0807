namespace SidusisCoverage.Model
{
    /// <summary>
    /// A commune of the reference file, ticked for a partial import.
    /// </summary>
    public class CommunePartial
    {
        public string NAME { get; set; }
        public bool ISSELECTED { get; set; }
    }
}
