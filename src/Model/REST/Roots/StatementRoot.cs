/*
 * Statement state, not paged: a period, an up-to-date answer that may be null, an entity string,
 * and flags for changed ranges and big operators.
 */
using SidusisCoverage.Model.REST.Json;
using SidusisCoverage.Model.SQL;

namespace SidusisCoverage.Model.REST.Roots
{
    public class StatementRoot
    {
        public StatementJson period { get; set; }
        public bool? are_up_to_date { get; set; }
        public string entity { get; set; }
        public bool changed_networks_ranges { get; set; }
        public bool is_big_operator { get; set; }
    }
}
