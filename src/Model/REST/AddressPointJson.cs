/*
 * Address point in its JSON form, with TERYT codes held as strings. The JsonIgnore properties are
 * never serialized: they turn those codes into integers and carry settable names and county data.
 */
using Newtonsoft.Json;

namespace SidusisCoverage.Model.REST
{
    public class AddressPointJson
    {
        public string municipality { get; set; } // KOD TERYT
        public string city { get; set; } // KOD TERYT
        public string street { get; set; } // KOD TERYT
        public string house_number { get; set; }
        public string longitude { get; set; }
        public string latitude { get; set; }
        /// <summary>
        /// Convert.ToInt32 returns 0 for a null string and throws on non-numeric text.
        /// </summary>
        [JsonIgnore] public int MunicipalityCode { get => System.Convert.ToInt32(municipality); }
        [JsonIgnore] public string MunicipalityName { get; set; }
        [JsonIgnore] public int CountyCode { get; set; }
        [JsonIgnore] public string CountyName { get; set; }
        [JsonIgnore] public int CityCode { get => System.Convert.ToInt32(city); }
        [JsonIgnore] public string CityName { get; set; }
        /// <summary>
        /// A missing street code reads as 99999 rather than 0.
        /// </summary>
        [JsonIgnore] public int StreetCode { get => street == null ? 99999 : System.Convert.ToInt32(street); }
        [JsonIgnore] public string StreetName { get; set; }
    }
}
