/*
 * Tests ImportRangeViewModel against a local server: it reads the lists of import and delete jobs,
 * loads the error report of a chosen job, and saves that report through WindowDialogHelper.Answer,
 * which the test sets to answer in place of the file dialog and resets in finally.
 */
using SidusisCoverage.Helper;
using SidusisCoverage.ViewModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SidusisCoverage.Tests
{
    /// <summary>Screen View/ImportRangeView (ImportRangeViewModel) against the stand-in server.</summary>
    public class ImportRangeTests
    {
        [Fact]
        public async Task JobsComeNewestFirstAndTheChosenReportIsReadAndSaved()
        {
            SidusisServerFixture.Start();
            var model = new ImportRangeViewModel();
            // As MetroWindow_Loaded reads the two lists.
            await Task.Run(() => model.ImportNetworkRangeRead());
            await Task.Run(() => model.DeleteNetworkRangeRead());
            // Job pk 2 comes before pk 1, newest first.
            Assert.Equal(new[] { 2, 1 }, model.ImportNetworkList.Select(o => o.pk));
            Assert.Single(model.DeleteNetworkList);
            Assert.Equal("http://127.0.0.1:5081/media/SIDUSIS-2026-11.csv", model.ImportNetworkList[0].file);

            await model.NetworkRangeImportErrorSelected(model.ImportNetworkList[0]);
            Assert.Equal(new[] { (4, "ZAS17", "SIMC"), (9, "ZAS22", "Szerokość geograficzna") },
                model.NetworkFileErrorList.Select(o => (o.WIERSZ, o.IDENTYFIKATOR, o.KOLUMNA)));
            await model.NetworkRangeImportErrorSelected(model.ImportNetworkList[1]);
            // A job with no errors gives an empty error list.
            Assert.Empty(model.NetworkFileErrorList);
            await model.NetworkRangeDeleteErrorSelected(model.DeleteNetworkList[0]);
            Assert.Equal("punkt nie istnieje", model.NetworkFileErrorList.Single().BLAD);

            // An empty path from the dialog means no file was chosen, and nothing is saved.
            WindowDialogHelper.Answer = (kind, name) => string.Empty;
            Assert.StartsWith("NIE WYBRANO PLIKU", await model.ErrorListSave());
            string saved = Path.Combine(TestData.Folder(), "errors.csv");
            string suggested = null;
            WindowDialogHelper.Answer = (kind, name) => { suggested = name; return saved; };
            try
            {
                Assert.StartsWith("ZAPISANO", await model.ErrorListSave());
            }
            finally
            {
                // Answer is static, so it is reset even when the assertion fails, keeping the set
                // dialog answer out of other tests.
                WindowDialogHelper.Answer = null;
            }
            Assert.Equal("lista_błędów_1", suggested);
            // The saved file holds exactly the text in FileBody.
            Assert.Equal(model.FileBody, File.ReadAllText(saved));
        }
    }
}
