using SidusisCoverage.Database;
using SidusisCoverage.Helper;
using SidusisCoverage.Model.SQL;
using System.Collections.Generic;

namespace SidusisCoverage.ViewModel
{
    /// <summary>
    /// Screen View/ConfigurationView: the configuration of SidusisCoverage2.db3 and the defaults of
    /// its dictionaries.
    /// </summary>
    public class ConfigurationViewModel : SidusisDictionaryModel
    {
        private CONFIG configuration;

        public ConfigurationViewModel()
        {
            SidusisDictionaryLoad();
        }

        public CONFIG Configuration { get => configuration; set => Set(ref configuration, value); }

        protected override SidusisCoverageContext NewContext() => new SidusisCoverageContext();

        /// <summary>
        /// Refuses a configuration with which no coverage point can be added, listing each reason.
        /// </summary>
        public static bool ValidateModel(CONFIG configuration, out string errors)
        {
            var reasons = new List<string>();
            if (string.IsNullOrEmpty(configuration.IDENTIFIKATOR_PREFIX))
                reasons.Add("- brak IDENTYFIKATORA SIDUSIS, czyli prefiksu identyfikatora punktu adresowego (np. ZAS)");
            if (!configuration.IS_OPERATOR && string.IsNullOrEmpty(configuration.OPERATOR_TEXT))
                reasons.Add("- bez operatora domyślnego wymagany jest IDENTYFIKATOR operatora (np. BOK)");
            errors = string.Join("\r\n", reasons);
            return reasons.Count == 0;
        }

        /// <summary>
        /// Asks for a folder and stores it under the configuration member that the key names.
        /// </summary>
        public void SelectFolder(string key, string instruction)
        {
            string folder = WindowDialogHelper.SelectFolder(instruction);
            if (string.IsNullOrEmpty(folder)) return;
            typeof(CONFIG).GetProperty(key).SetValue(Configuration, folder);
            OnPropertyChanged(nameof(Configuration));
        }
    }
}
