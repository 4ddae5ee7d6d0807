/*
 * Tests the coverage-point tab through MainModel by writing CSV files from TestData into a folder,
 * importing them and checking NetworkCoverageList. Changes are made with the update, delete and
 * save calls, then read back with RefreshData(DATA_TYPE.SIDUSIS), so each assertion after a
 * refresh reflects what was stored rather than what the list still holds in memory. The tests
 * cover field parsing, an import that fails part way, edits and deletions, and an export that is
 * zipped, cleared of new marks and imported again.
 */
using CsvHelper;
using SidusisCoverage.Utils;
using System.IO;
using System.IO.Compression;
using System.Linq;
using Xunit;

namespace SidusisCoverage.Tests
{
    /// <summary>Tab "Adresy sidusis" (MainModel).</summary>
    public class CoveragePointTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test calls TestData.Folder() for
        /// itself.
        /// </summary>
        private readonly string folder = TestData.Folder();

        [Fact]
        public void ImportPadsCodesAndSkipsTheHeader()
        {
            var model = TestData.MainModel(folder);
            model.AddressReferenceImport(TestData.Write(folder, "ref.csv", TestData.Reference));
            // Clears the stored points first so the list afterwards holds only the rows of this
            // file, in file order.
            model.SidusisAddressDelete();
            model.SidusisAddressImport(TestData.Write(folder, "cov.csv", TestData.Coverage));

            Assert.Equal(new[] { "ZAS1", "ZAS2", "ZAS3" }, model.NetworkCoverageList.Select(o => o.IDENTYFIKATOR));
            var point = model.NetworkCoverageList[1];
            // The codes are expected back as zero-padded strings: seven digits for the town and
            // five for the street.
            Assert.Equal("0005121", point.KOD_MIEJSCOWOSC);
            Assert.Equal("02186", point.KOD_ULICA);
            Assert.Equal("Łomianki", point.GMINA);
            Assert.Equal(52.33m, point.SZEROKOSC);
            Assert.Equal(300, point.UPLINK);
        }

        [Fact]
        public void ABadRowStopsTheImportAndStoresNothing()
        {
            var model = TestData.MainModel(folder);
            var lines = TestData.Coverage.ToArray();
            // Row 2 gets a non-numeric latitude, so parsing that row throws before the import
            // finishes.
            lines[2] = lines[2].Replace("52.33", "pięćdziesiąt");
            Assert.ThrowsAny<CsvHelperException>(() => model.SidusisAddressImport(TestData.Write(folder, "bad.csv", lines)));
            // Reading back after the exception shows that no row was kept, not even the valid row
            // before the bad one.
            model.RefreshData(DATA_TYPE.SIDUSIS);
            Assert.Empty(model.NetworkCoverageList);
        }

        [Fact]
        public void ParametersAndCoverageTypeAreStoredAndRowsDeleted()
        {
            var model = TestData.MainModel(folder);
            model.SidusisAddressImport(TestData.Write(folder, "cov.csv", TestData.Coverage));
            var rows = model.NetworkCoverageList.Take(2).ToList();
            foreach (var row in rows)
            {
                row.TECHNOLOGIA = model.TechnologyDefault.NAME;
                row.DOWNLINK = model.DownlinkDefault.NAME;
                row.DETALICZNA = model.ServiceRetailDefault.NAME;
            }
            // The update returns the number of rows it stored, here the two edited points.
            Assert.Equal(2, model.SidusisAddressUpdate(rows));

            // As "Zmień typ zasięgu" swaps it: the default type and the alternative, one of each.
            string type = model.CoverageType.Single(o => o.ISDEFAULT).NAME;
            string alternative = model.CoverageType.Single(o => o.IS_DEFAULT_A).NAME;
            rows[0].RODZAJ_ZASIEGU = rows[0].RODZAJ_ZASIEGU == type ? alternative : type;
            Assert.Equal(1, model.SidusisAddressUpdate(rows.Take(1).ToList()));

            // Removes the third point only, so two stay for the checks below.
            Assert.Equal(1, model.SidusisAddressDeleteItems(model.NetworkCoverageList.Skip(2).ToList()));
            model.RefreshData(DATA_TYPE.SIDUSIS);
            Assert.Equal(2, model.NetworkCoverageList.Count);
            Assert.Equal("teoretyczny", model.NetworkCoverageList[0].RODZAJ_ZASIEGU);
            // Both updated points keep the values copied from the defaults, FTTH, 1000 and TAK.
            Assert.All(model.NetworkCoverageList, o => Assert.Equal(("FTTH", 1000, "TAK"), (o.TECHNOLOGIA, o.DOWNLINK, o.DETALICZNA)));

            model.SidusisAddressDelete();
            model.RefreshData(DATA_TYPE.SIDUSIS);
            Assert.Empty(model.NetworkCoverageList);
        }

        [Fact]
        public void ExportZipsTheFileClearsNewMarksAndImportsAgain()
        {
            var model = TestData.MainModel(folder);
            model.SidusisAddressImport(TestData.Write(folder, "cov.csv", TestData.Coverage));
            // The first point is reused as a new one: ID 0, identifier ZAS4, marked new and with a
            // longitude of 0.
            var added = model.NetworkCoverageList[0];
            added.ID = 0;
            added.IDENTYFIKATOR = "ZAS4";
            added.IS_NEW = true;
            added.DLUGOSC = 0m;
            model.DifferenceItemsAdd(added);
            // With this flag set the list shows only points marked new, so only ZAS4 appears and
            // the save writes one row.
            model.SidusisAddressIsNew = true;
            model.RefreshData(DATA_TYPE.SIDUSIS);
            Assert.Equal(new[] { "ZAS4" }, model.NetworkCoverageList.Select(o => o.IDENTYFIKATOR));
            Assert.Equal(1, model.SidusisAddressSave(Path.Combine(folder, "SIDUSIS-NEW.csv")));

            model.SidusisAddressIsNew = false;
            string export = Path.Combine(folder, "SIDUSIS.csv");
            // Without the flag all four points are written.
            Assert.Equal(4, model.SidusisAddressSave(export));
            string zip = Utils.Utils.CompressFile(export);
            model.SidusisAddressUpdateNew(export);

            var lines = File.ReadAllLines(export);
            Assert.Equal(TestData.Coverage[0], lines[0]);
            // Coordinates are written with six decimal places.
            Assert.Equal("ZS,ZAS1,1432042,Izabelin B,0005090,Kasztanowa,11960,1,52.300000,20.810000,światłowodowe,FTTH,1000,300,rzeczywisty,NIE,TAK,BOK", lines[1]);
            // A longitude of 0 is written as an empty field, right after the latitude.
            Assert.StartsWith("ZS,ZAS4,1432042,Izabelin B,0005090,Kasztanowa,11960,1,52.300000,,", lines[4]);
            using (var archive = ZipFile.OpenRead(zip))
                Assert.Equal(File.ReadAllBytes(export), new BinaryReader(archive.GetEntry("SIDUSIS.csv").Open()).ReadBytes(100000));

            model.SidusisAddressIsNew = true;
            model.RefreshData(DATA_TYPE.SIDUSIS);
            Assert.Empty(model.NetworkCoverageList);

            model.SidusisAddressIsNew = false;
            model.SidusisAddressDelete();
            model.SidusisAddressImport(export);
            Assert.Equal(new[] { "ZAS1", "ZAS2", "ZAS3", "ZAS4" }, model.NetworkCoverageList.Select(o => o.IDENTYFIKATOR));
            // The empty longitude field reads back as 0.
            Assert.Equal(0m, model.NetworkCoverageList[3].DLUGOSC);
        }
    }
}
