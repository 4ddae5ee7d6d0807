/*
 * Tests drive the view models of the configuration and operator screens against a fresh second
 * database. The first test validates a freshly read configuration, fills in the required fields,
 * answers the folder dialogs through a scripted hook, saves, and checks the values in a newly
 * built model. The second test saves two operators, sends them to a local server, rebuilds them
 * from the server into an emptied database, and deletes one both locally and online.
 */
using SidusisCoverage.Client;
using SidusisCoverage.Enums;
using SidusisCoverage.Helper;
using SidusisCoverage.Model.SQL;
using SidusisCoverage.ViewModel;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SidusisCoverage.Tests
{
    /// <summary>Screens View/ConfigurationView and View/OperatorView on SidusisCoverage2.db3.</summary>
    public class SecondScreenTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so every test starts by deleting the database
        /// file.
        /// </summary>
        public SecondScreenTests() => TestData.NewSecondDatabase();

        [Fact]
        public void ConfigurationLoadsIsValidatedAndKeepsFoldersAndDefaults()
        {
            // As ConfigurationView loads and saves.
            var model = new ConfigurationViewModel();
            model.Configuration = ConfigurationHelper.ConfigurationRead();
            // A freshly read configuration fails validation, and its error text mentions ZAS, the
            // prefix set below.
            Assert.False(ConfigurationViewModel.ValidateModel(model.Configuration, out string errors));
            Assert.Contains("ZAS", errors);
            // As the screen's fields set them.
            model.Configuration.IDENTIFIKATOR_PREFIX = "ZAS";
            model.Configuration.OPERATOR_TEXT = "BOK";
            Assert.True(ConfigurationViewModel.ValidateModel(model.Configuration, out _));

            // Folder requests are answered with a path built from the instruction, so "adresy"
            // gives "/dane/adresy", and any other kind gets null. The finally block clears the
            // hook so no later code gets scripted answers.
            WindowDialogHelper.Answer = (kind, instruction) => kind == "folder" ? "/dane/" + instruction : null;
            try
            {
                model.SelectFolder("FOLDER_REFERENCE", "adresy");
                model.SelectFolder("BACKUP_FOLDER", "kopie bazy");
            }
            finally
            {
                WindowDialogHelper.Answer = null;
            }
            // After reopening, the model is expected to show "LTE", "radiowe" and 100 as the
            // technology, media and downlink defaults.
            model.TechnologyDefault = model.Technology.First(o => o.TYPE == TECHNOLOGY_TYPE.RADIO);
            model.TechnologyChange();
            ConfigurationHelper.ConfigurationSave(model.Configuration);
            model.DictionarySave();

            var reopened = new ConfigurationViewModel { Configuration = ConfigurationHelper.ConfigurationRead() };
            Assert.Equal(("/dane/adresy", "/dane/kopie bazy"), (reopened.Configuration.FOLDER_REFERENCE, reopened.Configuration.BACKUP_FOLDER));
            Assert.Equal(("ZAS", "BOK"), (reopened.Configuration.IDENTIFIKATOR_PREFIX, reopened.Configuration.OPERATOR_TEXT));
            Assert.Equal(("LTE", "radiowe", 100), (reopened.TechnologyDefault.NAME, reopened.TransmissionMediaDefault.NAME, reopened.DownlinkDefault.NAME));
        }

        [Fact]
        public async Task OperatorsAreSentFetchedAndDeletedOnTheServerAndLocally()
        {
            // The server starts lazily on the first call, and later calls reuse it.
            SidusisServerFixture.Start();
            var model = new OperatorViewModel { Configuration = ConfigurationHelper.ConfigurationRead() };
            model.OperatorDefault = new OPERATOR { IDENTYFIKATOR = "NOPHONE" };
            // Neither EMAIL nor TELEFON is set, so validation fails with exactly that one message.
            Assert.False(OperatorViewModel.ValidateOperatorModel(model.OperatorDefault, out string errors));
            Assert.Equal("EMAIL LUB TELEFON - WYMAGANE", errors);

            // Both operators are marked as default, yet after saving only the last one keeps
            // ISDEFAULT.
            foreach (var item in new[] { new OPERATOR { IDENTYFIKATOR = "BOK-1", EMAIL = "bok@example.pl, biuro@example.pl", ISDEFAULT = true },
                new OPERATOR { IDENTYFIKATOR = "BOK-2", TELEFON = "221234567", ISDEFAULT = true } })
            {
                model.OperatorDefault = item;
                await model.OperatorSave();
            }
            Assert.Equal(new[] { false, true }, model.OperatorList.Select(o => o.ISDEFAULT));
            // Sending gives each operator a nonzero ONLINEID, and the comma-separated EMAIL
            // arrives as two addresses.
            await model.RepresentativeSendApi(model.OperatorList.ToList());
            Assert.All(model.OperatorList, o => Assert.NotEqual(0, o.ONLINEID));
            var online = (await RestClient.Representatives()).results.Where(o => o.IDENTYFIKATOR.StartsWith("BOK-")).ToList();
            Assert.Equal(new[] { "bok@example.pl", "biuro@example.pl" }, online.Single(o => o.IDENTYFIKATOR == "BOK-1").emails);

            // With the local rows gone, only the server copy remains. Two fetches must still yield
            // each operator once.
            TestData.NewSecondDatabase();
            await model.RepresentativesGetAsync();
            await model.RepresentativesGetAsync();
            Assert.Equal(new[] { "BOK-1", "BOK-2" }, model.OperatorList.Select(o => o.IDENTYFIKATOR));
            Assert.Equal("221234567", model.OperatorList[1].TELEFON);

            // OperatorDelete acts on the selection, so the selection must come first.
            model.OperatorSelection(model.OperatorList[0]);
            await model.OperatorDelete();
            Assert.Equal(new[] { "BOK-2" }, model.OperatorList.Select(o => o.IDENTYFIKATOR));
            Assert.DoesNotContain((await RestClient.Representatives()).results, o => o.IDENTYFIKATOR == "BOK-1");
        }
    }
}
