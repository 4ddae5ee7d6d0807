/*
 * Tests the dictionary defaults that MainModel loads and the configuration window's
 * ConfigurationModel, which validates, saves the configuration and dictionaries, and manages
 * operators. ConfigurationWindowModel sets up the model in the order its window does: database
 * file, then configuration, then the operator list. Saved settings are checked by opening a new
 * MainModel over the same folder.
 */
using SidusisCoverage.Enums;
using SidusisCoverage.Model.SQL;
using SidusisCoverage.ViewModel;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

namespace SidusisCoverage.Tests
{
    /// <summary>Tab "Parametry Sidusis" and Windows/ConfigurationWindow (MainModel, ConfigurationModel).</summary>
    public class ParametersAndConfigurationTests
    {
        private readonly string folder = TestData.Folder();

        private ConfigurationModel ConfigurationWindowModel(string databaseFile)
        {
            // As ConfigurationWindow's constructor sets it up.
            var model = new ConfigurationModel { DatabaseFile = databaseFile };
            model.ConfigurationRead();
            model.Operator = model.OperatorItemsRead();
            return model;
        }

        [Fact]
        public void DictionariesLoadWithTheirDefaultsAndATechnologyMovesTheMedium()
        {
            var model = TestData.MainModel(folder);
            Assert.Equal(("światłowodowe", "FTTH", 1000, 300), (model.TransmissionMediaDefault.NAME, model.TechnologyDefault.NAME, model.DownlinkDefault.NAME, model.UplinkDefault.NAME));
            Assert.Equal(("rzeczywisty", "NIE", "TAK"), (model.CoverageTypeDefault.NAME, model.ServiceWholesaleDefault.NAME, model.ServiceRetailDefault.NAME));
            Assert.Equal(6, model.Technology.Count);

            // Picking a radio technology and calling TechnologyChange sets the medium to "radiowe"
            // and replaces the downlink list with 100, 30 and 10, choosing 100 down and 10 up.
            model.TechnologyDefault = model.Technology.First(o => o.TYPE == TECHNOLOGY_TYPE.RADIO);
            model.TechnologyChange();
            Assert.Equal("radiowe", model.TransmissionMediaDefault.NAME);
            Assert.Equal(new[] { 100, 30, 10 }, model.Downlink.Select(o => o.NAME));
            Assert.Equal((100, 10), (model.DownlinkDefault.NAME, model.UplinkDefault.NAME));
        }

        [Fact]
        public void ConfigurationIsRefusedWithItsReasonsOrStoredWithItsDefaults()
        {
            var main = TestData.MainModel(folder);
            var model = ConfigurationWindowModel(main.DatabaseFile);
            Assert.False(ConfigurationModel.ValidateModel(model.Configura, out string errors));
            // A fresh configuration fails with two reasons, one per line.
            Assert.Equal(2, errors.Split("\r\n").Length);
            model.Configura.IS_OPERATOR = true;
            // Once IS_OPERATOR is set, the identifier prefix is required and the message names
            // ZAS.
            Assert.False(ConfigurationModel.ValidateModel(model.Configura, out errors));
            Assert.Contains("ZAS", errors);

            model.Configura.IDENTIFIKATOR_PREFIX = "ZAS";
            Assert.True(ConfigurationModel.ValidateModel(model.Configura, out errors));
            model.TechnologyDefault = model.Technology.First(o => o.NAME == "DOCSIS 3.1");
            model.TechnologyChange();
            model.ConfigurationSave();
            model.DictionarySave();

            // As MainWindow takes the dialog's result.
            main.Configura = model.Configura;
            main.SidusisDictionaryLoad();
            var reopened = TestData.MainModel(folder);
            Assert.Equal("ZAS", reopened.Configura.IDENTIFIKATOR_PREFIX);
            Assert.Equal(("DOCSIS 3.1", "kablowe współosiowe miedziane", 1000), (reopened.TechnologyDefault.NAME, reopened.TransmissionMediaDefault.NAME, reopened.DownlinkDefault.NAME));
        }

        [Fact]
        public async Task OperatorsAreValidatedAndOneIsTheDefault()
        {
            var model = ConfigurationWindowModel(TestData.MainModel(folder).DatabaseFile);
            model.OperatorDefault = new SQL.MODEL.OPERATOR { IDENTYFIKATOR = "BOK" };
            // An operator with only an identifier fails because it needs an email or a phone.
            Assert.False(ConfigurationModel.ValidateOperatorModel(model.OperatorDefault, out string errors));
            Assert.Equal("EMAIL LUB TELEFON - WYMAGANE", errors);
            // A phone alone also fails, as the identifier is missing.
            Assert.False(ConfigurationModel.ValidateOperatorModel(new SQL.MODEL.OPERATOR { TELEFON = "1" }, out errors));

            model.OperatorDefault.TELEFON = "221234567";
            model.OperatorDefault.ISDEFAULT = true;
            Assert.True(ConfigurationModel.ValidateOperatorModel(model.OperatorDefault, out _));
            await model.OperatorSave();
            model.OperatorDefault = new SQL.MODEL.OPERATOR { IDENTYFIKATOR = "SERWIS", EMAIL = "serwis@example.pl", ISDEFAULT = true };
            await model.OperatorSave();
            // Saving SERWIS as the default unticks BOK, so only one default remains.
            Assert.Equal(new[] { ("BOK", false), ("SERWIS", true) }, model.Operator.Select(o => (o.IDENTYFIKATOR, o.ISDEFAULT)));

            await model.OperatorDelete();
            Assert.Equal(new[] { "BOK" }, model.Operator.Select(o => o.IDENTYFIKATOR));
            Assert.Null(TestData.MainModel(folder).OperatorDefault);
        }
    }
}
