/*
 * Network range as read back: id, identifier and nested address point, plus medium,
 * representative, technology, maximum downlink and uplink. It also carries real-range, wholesale
 * and retail flags and creation and update times.
 */
using System;

namespace SidusisCoverage.Model.REST
{
    public class RangeJson
    {
        public int id { get; set; }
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
        public DateTime created_at { get; set; }
        public DateTime updated_at { get; set; }
    }
}
