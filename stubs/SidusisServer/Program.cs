// Stand-in for the SIDUSIS REST server (not reachable from here). It serves, in memory, exactly the
// endpoints SidusisCoverage's RestClient calls: representatives (listed, created with an id, deleted),
// the TERYT dictionary and the import and delete jobs with their error reports, from data.json.
// Start: dotnet run --project stubs/SidusisServer (it listens on http://127.0.0.1:5080 unless --urls names another address)
using System;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;

namespace SidusisServer
{
    public static class Program
    {
        public static void Main(string[] args) => Build(args).Run();

        /// <summary>The server on the address of --urls (by default the one src/App.config names), with the data of data.json beside it.</summary>
        public static WebApplication Build(string[] args)
        {
            var builder = WebApplication.CreateBuilder(args);
            if (string.IsNullOrEmpty(builder.Configuration["urls"]))
                builder.WebHost.UseUrls("http://127.0.0.1:5080");
            var app = builder.Build();
            var data = JsonNode.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json"))).AsObject();
            var representatives = new JsonArray();
            int lastId = 0;
            object locker = new object();

            JsonArray Items(string name) => data[name].AsArray();
            JsonNode Find(string name, int pk) => Items(name).First(o => (int)o["pk"] == pk);
            JsonObject Page(JsonArray results) => new JsonObject { ["count"] = results.Count, ["next"] = null, ["previous"] = null, ["results"] = results };
            JsonArray Children(string name, string parent, int code, Func<JsonNode, JsonNode> expand) =>
                new JsonArray(Items(name).Where(o => (int)o[parent] == code).Select(expand).ToArray());
            JsonNode Voivodeship(JsonNode o) => new JsonObject { ["pk"] = (int)o["pk"], ["name"] = (string)o["name"] };
            JsonNode County(JsonNode o) => new JsonObject { ["pk"] = (int)o["pk"], ["name"] = (string)o["name"], ["voivodeship"] = Voivodeship(Find("voivodeships", (int)o["voivodeship"])) };
            JsonNode Municipality(JsonNode o) => new JsonObject { ["pk"] = (int)o["pk"], ["name"] = (string)o["name"], ["county"] = County(Find("counties", (int)o["county"])) };
            JsonNode City(JsonNode o) => new JsonObject
            {
                ["pk"] = (int)o["pk"], ["name"] = (string)o["name"], ["city_type"] = (int)o["city_type"], ["has_streets"] = (bool)o["has_streets"],
                ["has_no_streets"] = (bool)o["has_no_streets"], ["municipality"] = Municipality(Find("municipalities", (int)o["municipality"]))
            };
            JsonNode Street(JsonNode o) => new JsonObject { ["pk"] = (int)o["pk"], ["name"] = (string)o["name"] };

            app.MapGet("/api/voivodeships/", () => Page(new JsonArray(Items("voivodeships").Select(Voivodeship).ToArray())));
            app.MapGet("/api/counties/", (int voivodeship) => Page(Children("counties", "voivodeship", voivodeship, County)));
            app.MapGet("/api/municipalities/", (int county) => Page(Children("municipalities", "county", county, Municipality)));
            app.MapGet("/api/cities/", (int municipality) => Page(Children("cities", "municipality", municipality, City)));
            app.MapGet("/api/streets/", (int city) => Page(Children("streets", "city", city, Street)));

            app.MapGet("/api/representatives/", () => { lock (locker) return Page(representatives.DeepClone().AsArray()); });
            app.MapPost("/api/representatives/", (JsonObject body) =>
            {
                string identifier = (string)body["identifier"];
                bool contact = body["emails"]?.AsArray().Count > 0 || body["phone_nos"]?.AsArray().Count > 0;
                if (string.IsNullOrEmpty(identifier) || !contact)
                    return Results.BadRequest(new JsonObject { ["detail"] = "identifier and an e-mail or a phone are required" });
                lock (locker)
                {
                    if (representatives.Any(o => (string)o["identifier"] == identifier))
                        return Results.BadRequest(new JsonObject { ["detail"] = "identifier already exists" });
                    var created = new JsonObject
                    {
                        ["id"] = ++lastId, ["identifier"] = identifier, ["offer_www"] = (string)body["offer_www"],
                        ["emails"] = body["emails"]?.DeepClone() ?? new JsonArray(), ["phone_nos"] = body["phone_nos"]?.DeepClone() ?? new JsonArray()
                    };
                    representatives.Add(created);
                    return Results.Created($"/api/representatives/{lastId}/", created.DeepClone());
                }
            });
            app.MapDelete("/api/representatives/{id}/", (int id) =>
            {
                lock (locker)
                {
                    var item = representatives.FirstOrDefault(o => (int)o["id"] == id);
                    if (item == null) return Results.NotFound();
                    representatives.Remove(item);
                    return Results.NoContent();
                }
            });

            foreach (var jobs in new[] { "import_network_ranges", "delete_network_ranges" })
            {
                app.MapGet($"/api/{jobs}/", (HttpRequest request) => Page(new JsonArray(Items(jobs).Select(o =>
                {
                    var job = o.DeepClone().AsObject();
                    job.Remove("errors");
                    job["file"] = $"{request.Scheme}://{request.Host}/media/{(string)o["filename"]}";
                    return (JsonNode)job;
                }).ToArray())));
                app.MapGet($"/api/{jobs}/{{id}}/errors/", (int id) =>
                    Items(jobs).FirstOrDefault(o => (int)o["pk"] == id) is JsonNode job
                        ? Results.Text((string)job["errors"] ?? string.Empty, "text/csv")
                        : Results.NotFound());
            }
            return app;
        }
    }
}
