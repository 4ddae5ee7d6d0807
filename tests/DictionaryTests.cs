/*
 * Tests DictionaryViewModel, which lists territorial units level by level (voivodeship, county,
 * municipality, city, street) either from the server or from reference CSV files, and stores the
 * ones ticked. TickedDownToAStreet replays what the check-box handlers do at each level: tick the
 * item, fetch the list of the level below, then store the item. The tests check the parent codes
 * stored with each item, that ticks come back when the data is reloaded, that unticking or
 * deleting a level empties every level below it, and that a street stored twice is kept once.
 */
using SidusisCoverage.Database;
using SidusisCoverage.Enums;
using SidusisCoverage.Model.SQL;
using SidusisCoverage.ViewModel;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SidusisCoverage.Tests
{
    /// <summary>Screen View/DictionaryView (DictionaryViewModel), as its check-box handlers call it.</summary>
    public class DictionaryTests
    {
        /// <summary>
        /// Runs before each test, because xUnit builds a new instance for each one.
        /// </summary>
        public DictionaryTests() => TestData.NewSecondDatabase();

        /// <summary>From the server, as the check boxes store them: a voivodeship, the county 1432, its first
        /// municipality, its city and the city's street.</summary>
        private static async Task<DictionaryViewModel> TickedDownToAStreet()
        {
            SidusisServerFixture.Start();
            var model = new DictionaryViewModel();
            // API_IS_USE makes Load take its lists from the server started above.
            await model.Load(new CONFIG { API_IS_USE = true });
            Assert.Equal(new[] { "MAZOWIECKIE", "ŚLĄSKIE" }, model.Voivodeships.Select(o => o.NAME));

            var voivodeship = model.Voivodeships[0];
            // Same order as the handlers: tick first, then fetch the level below, then store the
            // ticked item.
            voivodeship.ISSELECTED = true;
            await model.GetCounties();
            await model.VoivodeshipAdd(voivodeship);
            var county = model.Counties.Single(o => o.CODE == 1432);
            county.ISSELECTED = true;
            await model.GetMunicipalities();
            await model.CountyAdd(county);
            Assert.Equal(new[] { "Izabelin", "Łomianki" }, model.Municipalities.Select(o => o.NAME));
            var municipality = model.Municipalities[0];
            municipality.ISSELECTED = true;
            await model.GetCities();
            await model.MunicipalityAdd(municipality);
            var city = model.Cities.Single();
            city.ISSELECTED = true;
            await model.GetStreets();
            await model.CityAdd(city);
            await model.StreetAdd(model.Streets.Single());
            return model;
        }

        [Fact]
        public async Task FromTheServerTickedItemsAreStoredWithTheirParentsAndUntickingDropsTheirChildren()
        {
            var model = await TickedDownToAStreet();
            var voivodeship = model.Voivodeships[0];
            var county = model.Counties.Single(o => o.CODE == 1432);
            Assert.Equal((14, 1432), (model.SelectedCounties.Single().VOIDESHIP_CODE, model.SelectedMunicipalities.Single().COUNTIES_CODE));
            // The stored municipality also carries voivodeship 14; its code 1432042 is the city's
            // MUNICIPALITY_CODE, and the city's code 5090 is the street's CITY_CODE.
            Assert.Equal((14, 1432042, 5090), (model.SelectedMunicipalities.Single().VOIVODESHIP_CODE, model.SelectedCities.Single().MUNICIPALITY_CODE, model.SelectedStreets.Single().CITY_CODE));

            // A second model loading the same database ticks again only what was stored: the first
            // voivodeship, not the second.
            var reopened = new DictionaryViewModel();
            await reopened.Load(new CONFIG { API_IS_USE = true });
            Assert.Equal(new[] { true, false }, reopened.Voivodeships.Select(o => o.ISSELECTED));

            county.ISSELECTED = false;
            await model.GetMunicipalities();
            // After the county is unticked and the list refreshed, RefreshDictionary drops the
            // stored county and everything under it, but keeps the voivodeship.
            await model.RefreshDictionary(DATA_TYPE.COUNTY);
            Assert.Empty(model.Municipalities);
            Assert.Empty(model.Streets);
            Assert.Single(model.SelectedVoivodeships);
            Assert.Empty(model.SelectedCounties);
            Assert.Empty(model.SelectedStreets);

            await model.VoivodeshipDelete(voivodeship);
            Assert.Empty(model.SelectedVoivodeships);
        }

        [Fact]
        public async Task AStreetIsStoredOnceAndARemovalLeavesTickedOnlyWhatIsStored()
        {
            var model = await TickedDownToAStreet();
            // As the street list, built again when its city is ticked, raises Checked again.
            await model.StreetAdd(model.Streets.Single());
            // Adding the same street again still leaves a single stored street.
            Assert.Single(model.SelectedStreets);

            // Deleting the stored county leaves the voivodeship ticked, unticks every county and
            // empties each lower list and stored level.
            await model.CountyDelete(model.SelectedCounties.Single());
            Assert.Equal(new[] { true, false }, model.Voivodeships.Select(o => o.ISSELECTED));
            Assert.DoesNotContain(model.Counties, o => o.ISSELECTED);
            Assert.Empty(model.Municipalities);
            Assert.Empty(model.Cities);
            Assert.Empty(model.Streets);
            Assert.Equal((0, 0, 0), (model.SelectedMunicipalities.Count, model.SelectedCities.Count, model.SelectedStreets.Count));
        }

        [Fact]
        public async Task FromTheReferenceFilesTheListsComeFromTheVoivodeshipsRows()
        {
            string folder = TestData.Folder();
            TestData.Write(folder, "mazowieckie.csv", TestData.Reference);
            TestData.Write(folder, "slaskie.csv", new[] { TestData.ReferenceHeader, "2469011,Katowice,0954700,Katowice,12789,Mariacka,1,50.25,19.02" });
            var configuration = new CONFIG { FOLDER_REFERENCE = folder };
            var model = new DictionaryViewModel();
            await model.Load(configuration);
            // All 16 voivodeships are listed although the folder holds files for only two of them.
            Assert.Equal(16, model.Voivodeships.Count);

            var voivodeship = model.Voivodeships.Single(o => o.NAME == "MAZOWIECKIE");
            voivodeship.ISSELECTED = true;
            // Reading the MAZOWIECKIE file supplies the rows that the *File methods build their
            // lists from.
            await model.ReferenceFileRead(voivodeship, configuration.FOLDER_REFERENCE);
            await model.GetCountiesFile();
            await model.VoivodeshipAdd(voivodeship);
            using (var context = new SidusisCoverageContext())
                Assert.Equal(4, context.ADDRESS_REFERENCE.Count());
            Assert.Equal(1432, model.Counties.Single().CODE);

            model.Counties[0].ISSELECTED = true;
            await model.GetMunicipalitiesFile();
            // Municipality codes come from the file as numbers, such as 1432042 for Izabelin.
            Assert.Equal(new[] { (1432042, "Izabelin"), (1432053, "Łomianki") }, model.Municipalities.Select(o => (o.CODE, o.NAME)));
            model.Municipalities[1].ISSELECTED = true;
            await model.GetCitiesFile();
            // The padded town code "0005121" in the file becomes the number 5121.
            Assert.Equal((5121, "Łomianki"), (model.Cities.Single().CODE, model.Cities.Single().NAME));
            model.Cities[0].ISSELECTED = true;
            await model.GetStreetsFile();
            Assert.Equal((2186, "Warszawska", 5121), (model.Streets.Single().CODE, model.Streets.Single().NAME, model.Streets.Single().CITY_CODE));
        }
    }
}
