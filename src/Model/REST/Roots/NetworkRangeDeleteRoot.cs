/*
 * One page of deletion jobs, with the shared count and page links.
 */
using SidusisCoverage.Model.REST.Json;
using System.Collections.Generic;

namespace SidusisCoverage.Model.REST.Roots
{
    public class NetworkRangeDeleteRoot : Root
    {
        public List<NetworkRangeDeleteJson> results { get; set; }
    }
}
