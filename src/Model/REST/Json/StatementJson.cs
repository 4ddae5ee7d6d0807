/*
 * Statement period with an id and start and end dates as strings.
 */
namespace SidusisCoverage.Model.REST.Json
{
    public class StatementJson
    {
        public int id { get; set; }
        public string start_date { get; set; }
        public string end_date { get; set; }
    }
}
