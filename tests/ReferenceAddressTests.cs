/*
 * Tests the reference-address tab and the filter bar of MainModel: an import, save and reimport
 * that keeps the file unchanged, an import of chosen communes only, filters that narrow every list
 * and deletion by the filter, how changing a commune or city clears the choices below it, and
 * addresses that are hidden, shown under a toggle and restored.
 */
using SidusisCoverage.SQL.MODEL;
using SidusisCoverage.Utils;
using System.IO;
using System.Linq;
using Xunit;

namespace SidusisCoverage.Tests
{
    /// <summary>Tab "Adresy referencyjne" and the filter bar (MainModel).</summary>
    public class ReferenceAddressTests
    {
        private readonly string folder = TestData.Folder();

        [Fact]
        public void ImportSaveAndImportTheSavedFileAgain()
        {
            var model = TestData.MainModel(folder);
            // Clears any stored references so the counts below come from this file alone.
            model.AddressReferenceRemove();
            model.AddressReferenceImport(TestData.Write(folder, "ref.csv", TestData.Reference));
            model.RefreshData(DATA_TYPE.ADDRESS);
            Assert.Equal(5, model.BazaAdresowaList.Count);
            Assert.Equal(new[] { "Izabelin", "Łomianki" }, model.CommuneList);

            string saved = Path.Combine(folder, "saved.csv");
            model.AddressReferenceSave(saved);
            // The save writes back the same lines as the imported file, header included.
            Assert.Equal(TestData.Reference, File.ReadAllLines(saved));

            model.AddressReferenceRemove();
            model.AddressReferenceImport(saved);
            model.RefreshData(DATA_TYPE.ADDRESS);
            Assert.Equal(5, model.BazaAdresowaList.Count);
            // Three decimal places of latitude survive the save and the reimport.
            Assert.Equal(52.301m, model.BazaAdresowaList.First(o => o.NR_DOMU == "2").SZEROKOSC);
        }

        [Fact]
        public void PartialImportStoresOnlyTheTickedCommunes()
        {
            var model = TestData.MainModel(folder);
            string file = TestData.Write(folder, "ref.csv", TestData.Reference);
            // Reads the commune names from the file without storing anything; none start ticked.
            model.CommuneSelectedList(file);
            Assert.Equal(new[] { "Izabelin", "Łomianki" }, model.CommunePartialList.Select(o => o.NAME));
            Assert.All(model.CommunePartialList, o => Assert.False(o.ISSELECTED));

            model.CommunePartialList[1].ISSELECTED = true;
            // Only the ticked Łomianki is passed, so only its houses 10 and 12 are stored.
            model.AddressReferencePartialImport(file, model.CommunePartialList.Where(o => o.ISSELECTED).Select(o => o.NAME).ToList());
            model.RefreshData(DATA_TYPE.ADDRESS);
            Assert.Equal(new[] { "10", "12" }, model.BazaAdresowaList.Select(o => o.NR_DOMU).OrderBy(o => o));
        }

        [Fact]
        public void FiltersNarrowEveryListAndDeleteByFilterRemovesOnlyTheMatch()
        {
            var model = TestData.MainModel(folder);
            model.AddressReferenceImport(TestData.Write(folder, "ref.csv", TestData.Reference));
            model.SidusisAddressImport(TestData.Write(folder, "cov.csv", TestData.Coverage));
            // With nothing chosen in the filter the delete condition is empty.
            Assert.Equal(string.Empty, model.AddressReferenceDeleteConditionCreate(out _));

            model.CommuneSelected = "Łomianki";
            model.FilterApprove();
            Assert.Equal(new[] { "Łomianki" }, model.CityList);
            Assert.Equal(2, model.BazaAdresowaList.Count);
            // The filter narrows the coverage list as well as the reference addresses.
            Assert.Equal(2, model.NetworkCoverageList.Count);
            model.CitySelected = "Łomianki";
            model.StreetSelected = "Warszawska";
            model.FilterApprove();
            Assert.Equal(new[] { "Warszawska" }, model.StreetList);

            string condition = model.AddressReferenceDeleteConditionCreate(out string message);
            // The condition uses parameters in the order commune, city, street, and the message
            // names the chosen commune.
            Assert.Equal("GMINA = @gmina AND MIEJSCOWOSC = @miejscowosc AND ULICA = @ulica", condition);
            Assert.Contains("Łomianki", message);
            // Deletes the two matching reference rows and returns that count.
            Assert.Equal(2, model.FilterDataRemoveFromDatabase(condition));

            model.DeleteFilter();
            Assert.Null(model.CommuneSelected);
            // After the filter is cleared, three addresses remain, all in Izabelin.
            Assert.Equal(3, model.BazaAdresowaList.Count);
            Assert.All(model.BazaAdresowaList, o => Assert.Equal("Izabelin", o.GMINA));
        }

        [Fact]
        public void AChangeOfTheCommuneOrCityClearsTheChoiceUnderIt()
        {
            var model = TestData.MainModel(folder);
            model.CommuneSelected = "Izabelin";
            model.CitySelected = "Izabelin B";
            model.StreetSelected = "Kasztanowa";
            // Choosing the same commune again leaves the city and street chosen.
            model.CommuneSelected = "Izabelin";
            Assert.Equal(("Izabelin B", "Kasztanowa"), (model.CitySelected, model.StreetSelected));

            model.CommuneSelected = "Łomianki";
            // A different commune clears the city and the street.
            Assert.Equal((null, null), (model.CitySelected, model.StreetSelected));
            model.CitySelected = "Łomianki";
            model.StreetSelected = "Warszawska";
            model.CitySelected = null;
            // Clearing the city clears the street too.
            Assert.Null(model.StreetSelected);
        }

        [Fact]
        public void HiddenAddressesShowOnlyUnderTheToggleAndAreRestored()
        {
            var model = TestData.MainModel(folder);
            model.AddressReferenceImport(TestData.Write(folder, "ref.csv", TestData.Reference));
            model.RefreshData(DATA_TYPE.ADDRESS);
            var two = model.BazaAdresowaList.Where(o => o.GMINA == "Łomianki").ToList();
            // Hides the two Łomianki addresses.
            Assert.Equal(2, model.DifferenceItemsDelete(two));

            model.AddressReferenceIsHidden = true;
            model.RefreshData(DATA_TYPE.ADDRESS);
            // Under the toggle the list shows only the two hidden addresses.
            Assert.Equal(2, model.BazaAdresowaList.Count);
            string saved = Path.Combine(folder, "saved.csv");
            // The save writes 3 rows, the 5 imported less the 2 hidden, plus a header line.
            Assert.Equal(3, model.AddressReferenceSave(saved));
            Assert.Equal(4, File.ReadAllLines(saved).Length);

            // Restoring one address leaves one under the toggle.
            Assert.Equal(1, model.AddressReferenceHiddenRestore(model.BazaAdresowaList.Take(1).ToList()));
            model.RefreshData(DATA_TYPE.ADDRESS);
            Assert.Single(model.BazaAdresowaList);

            model.AddressReferenceRemove();
            model.AddressReferenceIsHidden = false;
            model.RefreshData(DATA_TYPE.ADDRESS);
            // After all references are removed, the list stays empty with the toggle off.
            Assert.Empty(model.BazaAdresowaList);
        }
    }
}
