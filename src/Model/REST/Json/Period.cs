/*
 * Period with an id and start and end dates kept as unparsed strings.
 */
using SidusisCoverage.Model.REST.Json;

namespace SidusisCoverage.Model.REST.Json
{
    public class Period
    {
        public int id { get; set; }
        public string start_date { get; set; }
        public string end_date { get; set; }
    }
}
