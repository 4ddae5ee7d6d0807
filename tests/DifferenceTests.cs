/*
 * Tests the address-difference tab, where RefreshData(DATA_TYPE.DIFFERENCE) lists in
 * NotNetworkCoverageList the reference addresses that no coverage point matches. Loaded imports
 * both TestData files and runs that refresh. From there the tests save the differences in both
 * directions, check which points count as a match, hide addresses, and add points built from the
 * differences until none remain.
 */
using SidusisCoverage.SQL.MODEL;
using SidusisCoverage.Utils;
using System.IO;
using System.Linq;
using Xunit;

namespace SidusisCoverage.Tests
{
    /// <summary>Tab "Różnice adresowe" (MainModel).</summary>
    public class DifferenceTests
    {
        private readonly string folder = TestData.Folder();

        private SidusisCoverage.ViewModel.MainModel Loaded()
        {
            var model = TestData.MainModel(folder);
            model.AddressReferenceImport(TestData.Write(folder, "ref.csv", TestData.Reference));
            model.SidusisAddressImport(TestData.Write(folder, "cov.csv", TestData.Coverage));
            model.RefreshData(DATA_TYPE.DIFFERENCE);
            return model;
        }

        [Fact]
        public void AnalysisListsTheUncoveredAddressesAndBothSavesWriteThem()
        {
            var model = Loaded();
            // Three reference addresses have no point: house numbers 2, 2 and 12.
            Assert.Equal(new[] { "2", "2", "12" }, model.NotNetworkCoverageList.Select(o => o.NR_DOMU));

            string missing = Path.Combine(folder, "ROZNICA.csv");
            model.DifferenceSave(missing);
            // The save copies the uncovered rows from the reference file as they are, after its
            // header line.
            Assert.Equal(new[] { TestData.Reference[0], TestData.Reference[2], TestData.Reference[3], TestData.Reference[5] }, File.ReadAllLines(missing));

            string notReferenced = Path.Combine(folder, "ROZNICA-BRAK-W-ADRESACH.csv");
            model.DifferenceInSidusisNotReferenceSave(notReferenced);
            var lines = File.ReadAllLines(notReferenced);
            Assert.Equal(2, lines.Length);
            // The other save lists points without a reference address, here only ZAS3, after a
            // header line.
            Assert.StartsWith("ZS,ZAS3,", lines[1]);
        }

        [Fact]
        public void APointCoversAnAddressWhateverItsCodePaddingAndHouseNumberCase()
        {
            var model = TestData.MainModel(folder);
            model.AddressReferenceImport(TestData.Write(folder, "ref.csv", new[] { TestData.ReferenceHeader,
                "1432042,Izabelin,0005090,Izabelin B,11960,Kasztanowa,1A,52.3,20.81",
                "1432042,Izabelin,0005090,Izabelin B,,,7,52.3,20.81" }));
            var coverage = TestData.Coverage.Take(2).ToList();
            // ZAS2 gets an empty street code and house number 7, as the second reference row has
            // no street.
            coverage.Add(coverage[1].Replace("ZAS1", "ZAS2").Replace(",11960,1,", ",,7,"));
            // ZAS1's house number becomes "1 a" against "1A" in the reference file, and both
            // addresses must still count as covered.
            coverage[1] = coverage[1].Replace(",11960,1,", ",11960,1 a,");
            model.SidusisAddressImport(TestData.Write(folder, "cov.csv", coverage.ToArray()));
            model.RefreshData(DATA_TYPE.DIFFERENCE);
            Assert.Empty(model.NotNetworkCoverageList);
        }

        [Fact]
        public void HiddenAddressesLeaveTheDifferences()
        {
            var model = Loaded();
            // Hiding the address numbered 12 returns 1 and takes it out of the differences.
            Assert.Equal(1, model.DifferenceItemsDelete(model.NotNetworkCoverageList.Where(o => o.NR_DOMU == "12").ToList()));
            Assert.Equal(new[] { "2", "2" }, model.NotNetworkCoverageList.Select(o => o.NR_DOMU));
            string missing = Path.Combine(folder, "ROZNICA.csv");
            model.DifferenceSave(missing);
            Assert.Equal(3, File.ReadAllLines(missing).Length);
            model.RefreshData(DATA_TYPE.DIFFERENCE);
            // The hidden address stays out after a refresh from the database.
            Assert.Equal(new[] { "2", "2" }, model.NotNetworkCoverageList.Select(o => o.NR_DOMU));
        }

        [Fact]
        public void AddedPointsCoverTheirAddressesAndTheCounterSurvives()
        {
            var model = Loaded();
            model.Configura.IDENTIFIKATOR_PREFIX = "ZAS";
            // With the counter at 0 and a pre-increment, the three new points get ZAS1, ZAS2 and
            // ZAS3.
            model.Configura.IDENTYFIKATOR_LAST = 0;
            foreach (var address in model.NotNetworkCoverageList.ToList())
            {
                // As MainWindow.SidusisParameterUpdate builds the point.
                model.DifferenceItemsAdd(new ZASIEG_SIECI
                {
                    GMINA = address.GMINA, KOD_GMINY = address.KOD_GMINY, MIEJSCOWOSC = address.MIEJSCOWOSC,
                    KOD_MIEJSCOWOSC = address.KOD_MIEJSCOWOSC, ULICA = address.ULICA, KOD_ULICA = address.KOD_ULICA,
                    NR_DOMU = address.NR_DOMU, SZEROKOSC = address.SZEROKOSC, DLUGOSC = address.DLUGOSC,
                    MEDIUM_TRANS = model.TransmissionMediaDefault.NAME, UPLINK = model.UplinkDefault.NAME,
                    IDENTYFIKATOR = $"{model.Configura.IDENTIFIKATOR_PREFIX}{++model.Configura.IDENTYFIKATOR_LAST}", IS_NEW = true
                });
            }
            // Stores the counter, so a model opened later continues from 3.
            model.ConfigurationLastIdentityUpdate(model.Configura.IDENTYFIKATOR_LAST);

            model.RefreshData(DATA_TYPE.ALL);
            Assert.Empty(model.NotNetworkCoverageList);
            // The imported file already holds ZAS1 to ZAS3, so every identifier appears twice.
            Assert.Equal(new[] { "ZAS1", "ZAS1", "ZAS2", "ZAS2", "ZAS3", "ZAS3" }, model.NetworkCoverageList.Select(o => o.IDENTYFIKATOR).OrderBy(o => o));
            // A fresh model over the same folder reads the stored counter.
            Assert.Equal(3, TestData.MainModel(folder).Configura.IDENTYFIKATOR_LAST);
        }
    }
}
