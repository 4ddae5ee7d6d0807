/*
 * Loads lists of network-range import and delete jobs from a REST service and shows the error file
 * of a selected job as parsed CSV rows, for a data-bound view. Selecting a job records its pk in
 * FileID and its raw error text in FileBody, and these two values, together with
 * NetworkFileErrorList, are shared by import and delete jobs alike. ErrorListSave then writes the
 * FileBody that was loaded last, naming the file from FileID. Collections are replaced whole
 * rather than edited, so each load raises one property-changed notification.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using System.Threading.Tasks;

namespace SidusisCoverage.ViewModel
{
    public class ImportRangeViewModel : INotifyPropertyChanged
    {
        #region Private Field
        private ObservableCollection<Model.REST.Json.NetworkRangeImportJson> _importnetwork =
            new ObservableCollection<Model.REST.Json.NetworkRangeImportJson>();
        private ObservableCollection<Model.REST.Json.NetworkRangeDeleteJson> _deletenetwork =
            new ObservableCollection<Model.REST.Json.NetworkRangeDeleteJson>();
        private ObservableCollection<Model.NETWORK_RANGE_ERROR> _networkFileError =
            new ObservableCollection<Model.NETWORK_RANGE_ERROR>();
        private string _fileBody;
        private int _fileID;
        #endregion Private Field

        #region Properties

        /// <summary>
        /// The setter swaps the whole collection and notifies, so the view rebinds to the new
        /// instance instead of tracking item changes.
        /// </summary>
        public ObservableCollection<Model.REST.Json.NetworkRangeImportJson> ImportNetworkList
        {
            get => _importnetwork;
            set
            {
                _importnetwork = value;
                OnPropertyChanged("ImportNetworkList");
            }
        }

        public ObservableCollection<Model.REST.Json.NetworkRangeDeleteJson> DeleteNetworkList
        {
            get => _deletenetwork;
            set
            {
                _deletenetwork = value;
                OnPropertyChanged("DeleteNetworkList");
            }
        }

        public ObservableCollection<Model.NETWORK_RANGE_ERROR> NetworkFileErrorList
        {
            get => _networkFileError;
            set
            {
                _networkFileError = value;
                OnPropertyChanged("NetworkFileErrorList");
            }
        }

        public string FileBody
        {
            get => _fileBody;
            set
            {
                _fileBody = value;
                OnPropertyChanged("FileBody");
            }
        }
        public int FileID
        {
            get => _fileID;
            set
            {
                _fileID = value;
                OnPropertyChanged("FileID");
            }
        }
        #endregion Properties

        #region methods
        /// <summary>
        /// Completes when the list is swapped in; a failed request throws to the caller.
        /// </summary>
        internal async Task ImportNetworkRangeRead()
        {
            Model.REST.Roots.NetworkRangeImportRoot range =
                await Client.RestClient.NetworkRangeImport("api/import_network_ranges/");
            // Rows are sorted by pk, highest first, before wrapping, so a response with pks 3, 7,
            // 5 shows as 7, 5, 3.
            ImportNetworkList = new ObservableCollection<Model.REST.Json.NetworkRangeImportJson>(
                range.results.OrderByDescending(o => o.pk));
        }
        internal async Task DeleteNetworkRangeRead()
        {
            Model.REST.Roots.NetworkRangeDeleteRoot range =
                await Client.RestClient.NetworkRangeDelete("api/delete_network_ranges/");
            // Same ordering as the import list, by descending pk.
            DeleteNetworkList = new ObservableCollection<Model.REST.Json.NetworkRangeDeleteJson>(
                range.results.OrderByDescending(o => o.pk));
        }

        internal async Task NetworkRangeImportErrorSelected(object selectedItem)
        {
            // No header row, so the first line is parsed as a record; blank lines are kept, and
            // comment lines are skipped.
            CsvHelper.Configuration.CsvConfiguration config = new CsvHelper.Configuration.CsvConfiguration(CultureInfo.InvariantCulture) {
                IgnoreBlankLines = false,
                HasHeaderRecord = false,
                AllowComments = true };
            var item = selectedItem as Model.REST.Json.NetworkRangeImportJson;
            // FileID is set before the fetch, so it holds the new pk even if the request then
            // throws, while FileBody still holds the previous text.
            FileID = item.pk;
            FileBody = await Client.RestClient.NetworkRangeImportError(FileID);
            using (var reader = new StringReader(FileBody))
            {
                using (var csvReader = new CsvHelper.CsvReader(reader, config, false))
                {
                    // ToList reads all records while both readers are still open; GetRecords is
                    // lazy and would fail if enumerated after the using blocks dispose them.
                    var records = csvReader.GetRecords<Model.NETWORK_RANGE_ERROR>().ToList();
                    NetworkFileErrorList = new ObservableCollection<Model.NETWORK_RANGE_ERROR>(records);
                }
            }
        }
        /// <summary>
        /// Follows the same steps as the import handler but for a delete job, writing to the same
        /// FileID, FileBody and NetworkFileErrorList, so whichever was selected last wins.
        /// </summary>
        internal async Task NetworkRangeDeleteErrorSelected(object selectedItem)
        {
            CsvHelper.Configuration.CsvConfiguration config = new CsvHelper.Configuration.CsvConfiguration(CultureInfo.InvariantCulture) {
                IgnoreBlankLines = false,
                HasHeaderRecord = false,
                AllowComments = true };
            var item = selectedItem as Model.REST.Json.NetworkRangeDeleteJson;
            FileID = item.pk;
            FileBody = await Client.RestClient.NetworkRangeDeleteError(FileID);
            using (var reader = new StringReader(FileBody))
            {
                using (var csvReader = new CsvHelper.CsvReader(reader, config, false))
                {
                    var records = csvReader.GetRecords<Model.NETWORK_RANGE_ERROR>().ToList();
                    NetworkFileErrorList = new ObservableCollection<Model.NETWORK_RANGE_ERROR>(records);
                }
            }
        }
        internal Task<string> ErrorListSave()
        {
            // Default message, returned unchanged when no file name comes back from the dialog.
            string msg = "NIE WYBRANO PLIKU\r\nZAPIS ANULOWANY";
            var utf8WithoutBom = new UTF8Encoding(false);
            // The suggested name ends with the pk of the last selected job, for example FileID 42
            // gives a name ending in _42.
            var filename = Helper.WindowDialogHelper.SaveFile($"lista_błędów_{FileID}");
            if (!string.IsNullOrEmpty(filename))
            {
                // Saves the raw error text as received, not the parsed list, in UTF-8 without a
                // byte-order mark.
                File.WriteAllText(filename, FileBody, utf8WithoutBom);
                msg = $"ZAPISANO BŁĘDY DO PLIKU\r\n{filename}";
            }
            // The work runs synchronously; the Task is already complete when returned.
            return Task.FromResult(msg);
        }
        #endregion methods

        #region Property changed

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Callers here pass the property name explicitly; CallerMemberName fills it only when the
        /// argument is omitted.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string name = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
        }
        #endregion Property changed
    }
}
