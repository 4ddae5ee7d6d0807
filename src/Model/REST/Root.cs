using System.Collections.Generic;
using SidusisCoverage.Model.SQL;

namespace SidusisCoverage.Model.REST
{
    /// <summary>
    /// Paging fields of every list response: how many items in all, and the addresses of the
    /// next and previous pages (null at either end).
    /// </summary>
    public class Root
    {
        public int count { get; set; }
        public string next { get; set; }
        public string previous { get; set; }
    }

    // ADRES ENDPOINT

    public class MunicipalitiesResult : Root
    {
        /// <summary>
        /// Each result class fixes the element type of "results" for one endpoint, reusing Root for
        /// the paging fields.
        /// </summary>
        public List<TERYT_MUNICIPALITY> results { get; set; }
    }
    public class StreetRoot : Root
    {
        public List<TERYT_STREET> results { get; set; }
    }
    public class VoivodeshipResult : Root
    {
        public List<TERYT_VOIVODESHIP> results { get; set; }
    }

    // RANGE ENDPOINT

    public class RangeResult : Root
    {
        /// <summary>
        /// Ranges come back in the REST shape, not as database entities.
        /// </summary>
        public List<RangeJson> results { get; set; }
    }


    public class ResultRepresentative : Root
    {
        /// <summary>
        /// Representatives deserialize straight into the OPERATOR entity.
        /// </summary>
        public List<OPERATOR> results { get; set; }
    }


}
