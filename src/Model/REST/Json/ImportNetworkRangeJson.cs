/*
 * Payload naming a file and whether its range import is incremental.
 */
namespace SidusisCoverage.Model.REST.Json
{
    public class ImportNetworkRangeJson
    {
        public string file { get; set; }
        public bool is_incremental { get; set; }
    }
}
