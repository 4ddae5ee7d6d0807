/*
 * Body for sending a range: the fields of RangeJson without its id and its creation and update
 * times.
 */
namespace SidusisCoverage.Model.REST
{
    public class RangePostJson
    {
        public string identifier { get; set; }
        public AddressPointJson address_point { get; set; }
        public string transmission_medium { get; set; }
        public string representative { get; set; }
        public string technology { get; set; }
        public int max_downlink { get; set; }
        public int max_uplink { get; set; }
        public bool is_real_range { get; set; }
        public bool is_wholesale { get; set; }
        public bool is_retail { get; set; }
    }
}
