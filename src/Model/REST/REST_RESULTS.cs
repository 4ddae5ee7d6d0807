/*
 * Typed wrappers for REST responses: the results array deserializes into a list of city or county
 * rows.
 */
using System.Collections.Generic;

namespace SidusisCoverage.Model.REST
{
    //Cities results
    public class CitiesResult : Root
    {
        public List<SQL.TERYT_CITY> results { get; set; }
    }

    //County results
    public class CountyResult : Root
    {
        public List<SQL.TERYT_COUNTY> results { get; set; }
    }
}
