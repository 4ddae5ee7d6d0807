using Newtonsoft.Json;
using SidusisCoverage.Model.REST;
using SidusisCoverage.Model.REST.Json;
using SidusisCoverage.Model.REST.Roots;
using SidusisCoverage.Model.SQL;
using System;
using System.Configuration;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace SidusisCoverage.Client
{
    /// <summary>
    /// Calls of the SIDUSIS server, whose address is the SidusisApiUrl app setting. Lists come back
    /// in the Model.REST shapes; a failed call throws with the server's status.
    /// </summary>
    public static class RestClient
    {
        private static readonly Lazy<HttpClient> client = new Lazy<HttpClient>(() =>
            new HttpClient { BaseAddress = new Uri(ConfigurationManager.AppSettings["SidusisApiUrl"]) });

        private static async Task<T> Get<T>(string path) =>
            JsonConvert.DeserializeObject<T>(await client.Value.GetStringAsync(path));

        public static Task<NetworkRangeImportRoot> NetworkRangeImport(string path) => Get<NetworkRangeImportRoot>(path);

        public static Task<NetworkRangeDeleteRoot> NetworkRangeDelete(string path) => Get<NetworkRangeDeleteRoot>(path);

        /// <summary>The error report of an import job, as the server wrote it.</summary>
        public static Task<string> NetworkRangeImportError(int id) => client.Value.GetStringAsync($"api/import_network_ranges/{id}/errors/");

        /// <summary>The error report of a delete job, as the server wrote it.</summary>
        public static Task<string> NetworkRangeDeleteError(int id) => client.Value.GetStringAsync($"api/delete_network_ranges/{id}/errors/");

        public static Task<ResultRepresentative> Representatives() => Get<ResultRepresentative>("api/representatives/");

        /// <summary>Creates the representative; the answer carries its id on the server.</summary>
        public static async Task<OPERATOR> RepresentativeAdd(RepresentativeJson item)
        {
            var body = new StringContent(JsonConvert.SerializeObject(item), Encoding.UTF8, "application/json");
            var response = await client.Value.PostAsync("api/representatives/", body);
            response.EnsureSuccessStatusCode();
            return JsonConvert.DeserializeObject<OPERATOR>(await response.Content.ReadAsStringAsync());
        }

        public static async Task RepresentativeDelete(int id)
        {
            var response = await client.Value.DeleteAsync($"api/representatives/{id}/");
            response.EnsureSuccessStatusCode();
        }

        public static Task<VoivodeshipResult> Voivodeships() => Get<VoivodeshipResult>("api/voivodeships/");

        public static Task<CountyResult> Counties(int voivodeship) => Get<CountyResult>($"api/counties/?voivodeship={voivodeship}");

        public static Task<MunicipalitiesResult> Municipalities(int county) => Get<MunicipalitiesResult>($"api/municipalities/?county={county}");

        public static Task<CitiesResult> Cities(int municipality) => Get<CitiesResult>($"api/cities/?municipality={municipality}");

        public static Task<StreetRoot> Streets(int city) => Get<StreetRoot>($"api/streets/?city={city}");
    }
}
