/*
 * One page of import jobs, with the shared count and page links.
 */
using SidusisCoverage.Model.REST.Json;
using System.Collections.Generic;


namespace SidusisCoverage.Model.REST.Roots
{
    public class NetworkRangeImportRoot : Root
    {
        public List<NetworkRangeImportJson> results { get; set; }
    }
}
