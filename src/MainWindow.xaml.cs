/*
 * Runs the main window of a desktop tool. The tool keeps a table of reference addresses
 * (BAZA_ADRESOWA), a table of network-coverage points (ZASIEG_SIECI), and the list of reference
 * addresses that have no coverage. Each button or view handler opens a MahApps progress dialog,
 * starts one private Task-returning helper through Task.Run, and reports the outcome with a toast
 * notification. Exceptions are logged through NLog. The helpers do their work synchronously on the
 * worker thread by calling MainModel, which is the window's DataContext and holds the shared
 * state: filters, dictionary defaults, configuration and the bound lists. Selected grid rows are
 * copied into plain lists on the UI thread before the worker starts. Closing the window can copy
 * the database file to a backup folder.
 */
using CsvHelper;
using Mapster;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Microsoft.Win32;
using Notifications.Wpf;
using SidusisCoverage.DAL;
using SidusisCoverage.Helper;
using SidusisCoverage.Model;
using SidusisCoverage.SQL.MODEL;
using SidusisCoverage.Utils;
using SidusisCoverage.ViewModel;
using SidusisCoverage.Windows;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Runtime.Versioning;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace SidusisCoverage
{
    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : MetroWindow
    {
        /// <summary>
        /// Class-wide NLog logger. The catch blocks write the full exception here, while the user
        /// only sees its message and a pointer to the log file.
        /// </summary>
        private static readonly NLog.Logger
            logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// The one MainModel instance used by every handler and bound as DataContext in the
        /// constructor. It is read and changed both from the UI thread and from the worker threads
        /// that Task.Run starts.
        /// </summary>
        private MainModel model = new MainModel();
        /// <summary>
        /// Full path of the SQLite database: the DatabaseFolder app setting with a backslash and
        /// the fixed file name appended. If the setting is absent, the null concatenates as empty
        /// and only the backslash and file name remain. The same string is given to the model and
        /// is the source of the backup copy made on close.
        /// </summary>
        string destination = ConfigurationManager.AppSettings["DatabaseFolder"] + "\\SidusisCoverage.db";
        /// <summary>
        /// Reference file chosen in the first step of a partial import.
        /// AdddressReferenceCommunePrepare_Click sets it, AddressReferenceCommuneImport reads it,
        /// and the import handler's finally resets it to empty, so a partial import has to start
        /// again from the prepare step.
        /// </summary>
        string filenamePartial = string.Empty;
        /// <summary>
        /// XAML is loaded first, then the model gets its database path, becomes the DataContext,
        /// and reads configuration and the dictionary after the path is set. Any exception here is
        /// only logged, so the window still opens with whatever the model managed to load.
        /// </summary>
        public MainWindow()
        {
            try
            {
                InitializeComponent();
                model.DatabaseFile = destination;
                DataContext = model;
                model.ConfigurationRead();
                model.SidusisDictionaryLoad();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
            }
        }
        #region TASK ASYNC METHODS
        /// <summary>
        /// A full import replaces the table: existing reference addresses are removed first, then
        /// the file is loaded and only the address view is reloaded. Like the other helpers here,
        /// it does all its work synchronously and wraps the result in Task.FromResult. It only
        /// leaves the UI thread because callers start it with Task.Run.
        /// </summary>
        private async Task<bool> AddressReferenceImport(string filename)
        {
            model.AddressReferenceRemove();

            model.AddressReferenceImport(filename);

            model.RefreshData(DATA_TYPE.ADDRESS);
            return await Task.FromResult(true);
        }
        /// <summary>
        /// Zapisuje wiekszosc danych z tabeli BAZA_ADRESOWA do pliku w tym samym formacie co plik wejsciowy importu.
        /// Wszystkie ukryte  adresy sa pomijane.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private async Task<int> AddressReferenceSave(string filename)
        {
            // The record count comes straight from the model's save and is shown in the caller's
            // success notice. No view is reloaded afterwards.
            return await Task.FromResult(model.AddressReferenceSave(filename));
        }
        /// <summary>
        /// Un-hides the given reference addresses and returns the number the model reports. Both
        /// the address and difference sets are reloaded, because a restored address can appear
        /// again among the missing addresses.
        /// </summary>
        private async Task<int> AddressReferenceHiddenRestore(List<BAZA_ADRESOWA> items)
        {
            int count = model.AddressReferenceHiddenRestore(items);
            model.RefreshData(DATA_TYPE.ADDRESS);
            model.RefreshData(DATA_TYPE.DIFFERENCE);
            return await Task.FromResult(count);
        }
        /// <summary>
        /// Zmiana widoku  ukrytych i widocznych adersow i refresh danych tabeli.
        /// </summary>
        /// <returns></returns>
        private async Task<bool> AddressViewChange()
        {
            // The switch between hidden and all addresses is the model's AddressReferenceIsHidden
            // flag. This helper only reloads the address set so the grid follows the flag's
            // current value.
            model.RefreshData(DATA_TYPE.ADDRESS);
            return await Task.FromResult(true);
        }

        /// <summary>
        /// Importuje gminy i ich zaznaczenie  do Listboxa.
        /// </summary>
        /// <returns></returns>
        private async Task<bool> ImportAddressCommuneSelected(string filename)
        {
            // First step of the partial import: the model reads the commune names from the chosen
            // file. The second step later reads the ticked entries back from
            // listCommune.ItemsSource.
            model.CommuneSelectedList(filename);
            return await Task.FromResult(true);
        }

        /// <summary>
        /// Second step of the partial import. The file comes from the filenamePartial field rather
        /// than a parameter, and unlike the full import nothing is removed first. The difference
        /// set is reloaded only when IS_ANALIZE_DIFF is true.
        /// </summary>
        private async Task<bool> AddressReferenceCommuneImport(List<string> selected)
        {
            model.AddressReferencePartialImport(filenamePartial, selected);
            model.RefreshData(DATA_TYPE.ADDRESS);
            if (model.Configura.IS_ANALIZE_DIFF == true)
                model.RefreshData(DATA_TYPE.DIFFERENCE);

            return await Task.FromResult(true);
        }

        private async Task<bool> AddressReferenceDeleteFromDatabase()
        {
            // Empties the reference-address table and reloads the now empty address view. The
            // difference set is not reloaded here.
            model.AddressReferenceRemove();
            model.RefreshData(DATA_TYPE.ADDRESS);
            return await Task.FromResult(true);
        }
        /// <summary>
        /// Import pliku sidusis do bazy danych.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private async Task<int> ImportNetworkCoverage(string filename)
        {
            // Existing coverage rows are deleted before the import, so the file replaces the
            // table. The value returned is the length of NetworkCoverageList after the import,
            // which the caller shows as the number of records read. No explicit refresh is
            // requested.
            model.SidusisAddressDelete();

            model.SidusisAddressImport(filename);
            return await Task.FromResult(model.NetworkCoverageList.Count);
        }
        /// <summary>
        /// Eksport danych sidusis do csv.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private async Task<int> SidusisAddressSave(string filename)
        {
            // The CSV has to exist before Utils.CompressFile can pack it. After that, the model is
            // told the file name through SidusisAddressUpdateNew, and only then is the coverage
            // view reloaded. The count returned is the one from the save step.
            int count = model.SidusisAddressSave(filename);
            Utils.Utils.CompressFile(filename);
            model.SidusisAddressUpdateNew(filename);
            model.RefreshData(DATA_TYPE.SIDUSIS);
            return await Task.FromResult(count);
        }

        private async Task<int> SidusisAddressDeleteItems(List<ZASIEG_SIECI> items)
        {
            // Deletes the given coverage rows and reloads both the coverage and difference sets,
            // since removing coverage can turn reference addresses back into missing ones.
            int count = model.SidusisAddressDeleteItems(items);
            model.RefreshData(DATA_TYPE.SIDUSIS);
            model.RefreshData(DATA_TYPE.DIFFERENCE);
            return await Task.FromResult(count);
        }
        private async Task<bool> SidusisAddressRemove()
        {
            // Clears the whole coverage table; only the coverage view is reloaded.
            model.SidusisAddressDelete();

            model.RefreshData(DATA_TYPE.SIDUSIS);
            return await Task.FromResult(true);
        }
        /// <summary>
        /// ZMIANA PARAMETRÓW NA WARTOŚĆ BIEŻĄCEGO SŁOWNIK  SIDUSIS.
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        private async Task<int> AddressSidusisUpdate(List<ZASIEG_SIECI> items)
        {
            // The rows arrive with their fields already changed in memory by
            // SidusisAddressUpdate_Click. This writes them and returns the model's count of
            // updated rows before reloading the coverage view.
            int result = model.SidusisAddressUpdate(items);
            model.RefreshData(DATA_TYPE.SIDUSIS);
            return await Task.FromResult(result);
        }

        /// <summary>
        /// Zmiana widoku adresów sidusis i odświeżenie danych tabeli.
        /// </summary>
        /// <returns></returns>
        private async Task<bool> SidusisAddressViewChange()
        {
            // Only reloads the coverage set; the new-only or all choice is the model's
            // SidusisAddressIsNew flag.
            model.RefreshData(DATA_TYPE.SIDUSIS);
            return await Task.FromResult(true);
        }
        /// <summary>
        /// Pokazanie różnic w adresacji.
        /// </summary>
        /// <returns></returns>
        private async Task<bool> DifferenceShow()
        {

            // The whole Analysis button comes down to this one reload of the difference set.
            model.RefreshData(DATA_TYPE.DIFFERENCE);
            return await Task.FromResult(true);
        }
        /// <summary>
        /// Eksport brakujących adresów w zasięgu sieci.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private async Task<bool> DifferenceSave(string filename)
        {
            // Writes the model's current difference data to the file the user picked. Nothing is
            // reloaded afterwards.
            model.DifferenceSave(filename);
            return await Task.FromResult(true);
        }
        /// <summary>
        /// Eksport brakujących adresów w bazie adresowej.
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        private async Task<bool> DifferenceAddressSave(string filename)
        {
            // Export in the other direction from DifferenceSave, done by the model's
            // DifferenceInSidusisNotReferenceSave into the chosen file.
            model.DifferenceInSidusisNotReferenceSave(filename);
            return await Task.FromResult(true);
        }
        /// <summary>
        /// Oznaczenie adresu referencyjnego ukrytego, będącego w różnicy i wybranego
        /// do usunięcia w widoku.
        /// </summary>
        /// <param name="items"></param>
        /// <returns></returns>
        private async Task<int> DifferenceItemsDelete(List<BAZA_ADRESOWA> items)
        {
            // Marks the selected difference rows as hidden reference addresses and returns the
            // model's count. The address view is reloaded, but the difference set is not reloaded
            // here.
            int result = model.DifferenceItemsDelete(items);
            model.RefreshData(DATA_TYPE.ADDRESS);
            return await Task.FromResult(result);
        }

        private async Task<bool> DifferenceItemsAdd(ZASIEG_SIECI context)
        {
            // Stores one new coverage point. No reload follows, because DifferenceAdd_Click has
            // already moved the row between the in-memory lists itself.
            model.DifferenceItemsAdd(context);
            return await Task.FromResult(true);
        }

        /// <summary>
        /// Builds a new coverage point from a reference address. Location names, codes, house
        /// number and coordinates are copied; every technical field takes the NAME of the current
        /// dictionary default, so any unset default throws NullReferenceException here. The IS_NEW
        /// and IS_EXPORT flags are set on every point built this way.
        /// </summary>
        private ZASIEG_SIECI SidusisParameterUpdate(BAZA_ADRESOWA context)
        {
            ZASIEG_SIECI coverage = new ZASIEG_SIECI()
            {
                GMINA = context.GMINA,
                KOD_GMINY = context.KOD_GMINY,
                MIEJSCOWOSC = context.MIEJSCOWOSC,
                KOD_MIEJSCOWOSC = context.KOD_MIEJSCOWOSC,
                ULICA = context.ULICA,
                KOD_ULICA = context.KOD_ULICA,
                NR_DOMU = context.NR_DOMU,
                SZEROKOSC = context.SZEROKOSC,
                DLUGOSC = context.DLUGOSC,
                MEDIUM_TRANS = model.TransmissionMediaDefault.NAME,
                TECHNOLOGIA = model.TechnologyDefault.NAME,
                DOWNLINK = model.DownlinkDefault.NAME,
                UPLINK = model.UplinkDefault.NAME,
                RODZAJ_ZASIEGU = model.CoverageTypeDefault.NAME,
                HURTOWA = model.ServiceWholesaleDefault.NAME,
                DETALICZNA = model.ServiceRetailDefault.NAME
            };
            // Only an explicit true in IS_OPERATOR picks the default operator's IDENTYFIKATOR; any
            // other value uses the free OPERATOR_TEXT from configuration.
            coverage.OPERATOR = model.Configura.IS_OPERATOR == true ? model.OperatorDefault.IDENTYFIKATOR : model.Configura.OPERATOR_TEXT;
            // The data type comes from configuration, not from the address being copied.
            coverage.DANE_TYP = model.Configura.DANE_TYP;
            // Each call uses up one number. The counter is advanced before it is formatted, so
            // with prefix "ZAS" and IDENTYFIKATOR_LAST 41 the new point gets "ZAS42" and the
            // counter is left at 42. It is only held in memory until DifferenceAdd_Click saves it.
            coverage.IDENTYFIKATOR = $"{model.Configura.IDENTIFIKATOR_PREFIX}{++model.Configura.IDENTYFIKATOR_LAST}";
            coverage.IS_NEW = true;
            coverage.IS_EXPORT = true;
            return coverage;
        }

        /// <summary>
        /// Persists rows whose RODZAJ_ZASIEGU was swapped in memory by
        /// SidussisAddresCoverageUpdate_Click. The storage call and the reload are the same as in
        /// AddressSidusisUpdate.
        /// </summary>
        private async Task<int> SidusisAddressCoverageUpdate(List<ZASIEG_SIECI> items)
        {
            int result = model.SidusisAddressUpdate(items);
            model.RefreshData(DATA_TYPE.SIDUSIS);
            return await Task.FromResult(result);
        }

        /// <summary>
        /// Usunięcie filtrowania wybranych filtrów.
        /// </summary>
        /// <returns></returns>
        private async Task<bool> FilterDelete()
        {
            // Clears the filters through the model; any reload that follows is done inside
            // DeleteFilter.
            model.DeleteFilter();
            return await Task.FromResult(true);
        }
        /// <summary>
        /// Usunięcie filtrowania wybranego wd grugu.
        /// </summary>
        /// <param name="mode"></param>
        /// <returns></returns>
        private async Task<bool> FilterSelectedDelete(string mode)
        {
            // mode must match COMMUNE, CITY or STREET exactly, including case. Any other value
            // clears nothing, but all data is still reloaded. Example: the CITY button clears only
            // CitySelected, so the commune and street filters stay applied.
            if (mode == "COMMUNE")
                model.CommuneSelected = null;
            if (mode == "CITY")
                model.CitySelected = null;
            if (mode == "STREET")
                model.StreetSelected = null;
            model.RefreshData(DATA_TYPE.ALL);
            return await Task.FromResult(true);
        }

        private async Task<bool> FilterDataRemoveFromDatabase(string condition)
        {
            // condition is the text AddressReferenceDeleteConditionCreate produced for the current
            // filters. After the model deletes the matching rows, every data set is reloaded.
            model.FilterDataRemoveFromDatabase(condition);
            model.RefreshData(DATA_TYPE.ALL);
            return await Task.FromResult(true);
        }



        /// <summary>
        /// A new NotificationManager is created on each call. The toast goes to the default area
        /// (empty area name) and expires after seven seconds.
        /// </summary>
        private void NotificationShow(string title, string msg, NotificationType type)
        {
            var notificationManager = new NotificationManager(null);
            notificationManager.Show(new NotificationContent()
            {
                Title = title,
                Message = msg,
                Type = type
            }, "", TimeSpan.FromSeconds(7));
        }

        private async Task<bool> LoadFromDatabase()
        {
            // Startup load: the reference and coverage sets in one refresh, then the difference
            // set only when IS_ANALIZE_DIFF is true.
            model.RefreshData(DATA_TYPE.ADDRESS_AND_SIDUSIS);
            if (model.Configura.IS_ANALIZE_DIFF == true)
                model.RefreshData(DATA_TYPE.DIFFERENCE);
            return await Task.FromResult(true);
        }
        #endregion
        #region FILTERING
        private async void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Returns early when nothing was added to the selection, for example when a selection
            // is only cleared, so no filter pass runs in that case.
            if (e.AddedItems.Count == 0) return;
            string parameterMessage;
            // Called here only for the readable description in parameterMessage; the returned
            // condition string is not used.
            this.model.AddressReferenceDeleteConditionCreate(out parameterMessage);
            string msg = $"Filtrowanie danych dla warunku:.\r\n{parameterMessage}";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                // FilterApprove runs on a worker thread. The notice afterwards lists the three
                // filter values, and unset ones interpolate as empty text.
                await Task.Run(() => this.model.FilterApprove());
                NotificationShow(Title, $"Zastosowano filtrowanie danych\r\n" +
                $"GMINA:\t{model.CommuneSelected}\r\n" +
                $"MIEJS.:\t{model.CitySelected}\r\n" +
                $"ULICA:\t{model.StreetSelected}", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                // Cancelling closes the dialog through Progressdialog_Canceled while the work
                // keeps running, so the dialog may already be closed here. IsOpen avoids a second
                // close.
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }

        private async void FilterDelete_Click(object sender, RoutedEventArgs e)
        {
            string msg = "Usuwanie filtrowania danych.";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                // FilterDelete wraps model.DeleteFilter, so the model call runs off the UI thread.
                await Task.Run(() => FilterDelete());
                NotificationShow(Title, $"Usunięto filtrowanie danych.", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }

        private async void FilterSelectedDelete_Click(object sender, RoutedEventArgs e)
        {
            var button = sender as Button;
            // mode comes from the clicked button's CommandParameter and decides which filter
            // FilterSelectedDelete clears.
            string mode = button.CommandParameter.ToString();
            string parameterMessage;
            // The message describes the filters as they are before one of them is cleared.
            model.AddressReferenceDeleteConditionCreate(out parameterMessage);
            string msg = $"Usuwanie filtrowania\r\n{parameterMessage}";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                await Task.Run(() => FilterSelectedDelete(mode));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        private async void FilterDataRemoveFromDatabase_Click(object sender, RoutedEventArgs e)
        {
            // With no commune, city or street filter there is no condition to delete by, so the
            // handler returns before any confirmation is shown.
            if (String.IsNullOrEmpty(model.CommuneSelected) &&
                String.IsNullOrEmpty(model.CitySelected) &&
                String.IsNullOrEmpty(model.StreetSelected)) return;
            string parameterMessage = string.Empty;
            // The condition is built once, before the confirmation. The same string is then used
            // for the delete after the user agrees.
            string condition = model.AddressReferenceDeleteConditionCreate(out parameterMessage);
            string msg = $"Potwierdzenie operacji spowoduje usunięcie rekordów "+
                $"w tabeli adresów referencyjnych:\r\n{parameterMessage}.\r\nCzy potwierdzasz zamiar usunięcia danych?";

            var result = await this.ShowMessageAsync("Potwierdź", msg, MessageDialogStyle.AffirmativeAndNegative);
            if (result == MessageDialogResult.Affirmative)
            {
                msg = $"Usuwanie adresów referencyjnych spełniających warunek:\r\n{parameterMessage}.";
                var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
                controller.Canceled += Progressdialog_Canceled;
                try
                {
                    await Task.Run(() => FilterDataRemoveFromDatabase(condition));
                    NotificationShow(Title, "Zakończono usuwanie adresów  referencyjnych z tabeli dla wybranego filtru.", NotificationType.Success);
                }
                catch (Exception ex)
                {
                    logger.Error(ex);
                    NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
                }
                finally
                {
                    if (controller.IsOpen)
                        await controller.CloseAsync();
                }
            }
        }
        #endregion
        #region TAB 1.AdressReference
        private void AddressReferenceSelectRecordsOnPage_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Selects every row of the reference grid; unlike the coverage and difference
                // tabs, this does not toggle back to an empty selection.
                dataGridAddress.SelectAll(true);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        private async void AddressReferenceImport_Click(object sender, RoutedEventArgs e)
        {
            var filename = WindowDialogHelper.OpenFile();
            // When no file name comes back from the open dialog, the import ends without a notice.
            if (string.IsNullOrEmpty(filename)) return;
            string msg =
                "Import adresów referencyjnych.\r\n" + filename +
                "\r\nTa operacja może potrwać kilkanaście minut w zależności od wielkości pliku." +
                "\r\nJeżeli niepotrzebne są wszystkie dane adresowe z pliku referencyjnego?"+
                "\r\nMożna skorzystać z opcji importu tylko wybranych gmin.";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                logger.Info($"Import adresów referencyjnych z pliku: {filename}");
                // TimeDiagnostic starts just before the worker; its Stop() gives the elapsed-time
                // text for the log line after the import.
                var diag = new TimeDiagnostic();
                await Task.Run(() => AddressReferenceImport(filename));
                logger.Info($"Import wszystkich adresów referencyjnych, {diag.Stop()}");
                NotificationShow(Title, $"Zakończono importowanie adresów referencyjnych\r\n{filename}", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        private async void AdddressReferenceCommunePrepare_Click(object sender, RoutedEventArgs e)
        {
            // The chosen file is kept in filenamePartial for the second step. Without a file, the
            // partial-import checkbox is unchecked again and nothing else happens.
            filenamePartial = WindowDialogHelper.OpenFile();
            if (string.IsNullOrEmpty(filenamePartial))
            {
                ImportPartial.IsChecked = false;
                return;
            }
            string msg = "Przygotowanie listy gmin dostępnych w pliku adresów referencyjnych.\r\n" +
                filenamePartial + "\r\nPo wyświetleniu listy gmin zaznacz potrzebne.\r\nKliknij przycisk Importuj adresy referencyjne wybranych gmin.";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                await Task.Run(() => ImportAddressCommuneSelected(filenamePartial));

                NotificationShow(Title, $"Zakończono pobieranie nazw gmin", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }
        private async void AdddressReferenceCommuneImport_Click(object sender, RoutedEventArgs e)
        {
            // The message shows filenamePartial, which is empty if no prepare step has run since
            // the last partial import.
            string msg = "Import adresów referencyjnych dla wybranych gmin.\r\n" +
                filenamePartial + "\r\nTa operacja może potrwać kilka minut w zależności od ilości wybranych gmin.";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                // Only communes with ISSELECTED set are passed on. Example: of five listed
                // communes with two ticked, selected holds those two NAME values and the log line
                // reports 2. Each ItemsSource entry is cast to CommunePartial by the foreach, and
                // a failed cast is reported by the catch.
                System.Collections.IEnumerable items = listCommune.ItemsSource;
                List<string> selected = new List<string>();

                foreach (CommunePartial item in items)
                {
                    if (item.ISSELECTED)
                    {
                        selected.Add(item.NAME);
                    }
                }
                logger.Info($"Import adresów referencyjnych z wybranych gmin: {selected.Count} {filenamePartial}");
                await Task.Run(() => AddressReferenceCommuneImport(selected));
                NotificationShow(Title, $"Zakończono importowanie adresów referencyjnych z wybranych gmin.\r\n{filenamePartial}", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                // Runs after success or failure alike: filenamePartial is cleared and the checkbox
                // unchecked, so the commune list from this file is not reused.
                await controller.CloseAsync();
                filenamePartial = string.Empty;
                ImportPartial.IsChecked = false;
            }
        }
        private async void AddressChangeView_Checked(object sender, RoutedEventArgs e)
        {
            // The label follows AddressReferenceIsHidden as it stands when the handler runs: true
            // means only hidden addresses are listed.
            string msgView = model.AddressReferenceIsHidden == true ? "Tylko adresy ukryte." : "Wszystkie adresy referencyjne.";
            string msg = "Zmiana widoku adresów referencyjnych.\r\n" + msgView;
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                await Task.Run(() => AddressViewChange());
                NotificationShow(Title, msgView, NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        private async void AddressReferenceHiddenRestore_Click(object sender, RoutedEventArgs e)
        {
            string msg = "Przywracanie adresów referencyjnych oznaczonych jako ukryte.\r\n"+
                "Ta operacja spowoduje że te adresy będą ponownie widoczne w różnicach adresowych.";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                // Selected rows are copied into a plain list on the UI thread, since the grid's
                // SelectedItems belongs to the UI and is not read from the worker.
                var items = new List<BAZA_ADRESOWA>();
                foreach (BAZA_ADRESOWA item in dataGridAddress.SelectedItems)
                    items.Add(item);
                int count = await Task.Run(() => AddressReferenceHiddenRestore(items));
                NotificationShow(Title, $"Zakończono przywracanie {count} ukrytych adresów.", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }

        private async void AddressReferenceSave_Click(object sender, RoutedEventArgs e)
        {
            // The default file name carries the active filters. Example: commune Alpha and city
            // Beta give REFERENCYJNE--Alpha-Beta, because the prefix ends with a hyphen and each
            // suffix part starts with one. With no filters, the name is REFERENCYJNE-.
            string nameSuffix = string.IsNullOrEmpty(this.model.CommuneSelected) ? string.Empty : $"-{this.model.CommuneSelected}";
            nameSuffix += string.IsNullOrEmpty(this.model.CitySelected) ? string.Empty : $"-{this.model.CitySelected}";
            var filename = WindowDialogHelper.SaveFile("REFERENCYJNE-" + nameSuffix);
            if (string.IsNullOrEmpty(filename))
            {
                NotificationShow(Title, "Nie wybrano pliku do zapisu.", NotificationType.Warning);
                return;
            }
            string msg =
                "Zapisywanie adresów referencyjnych do pliku csv." +
                $"\r\n{filename}\r\nZapisywane są adresy zgodne z wybranymi filtrami." +
                $"\r\n{this.model.CurrentFilterProperties()}";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                var diag = new TimeDiagnostic();
                // The count comes from the model's save and is shown in the notice. The elapsed
                // time is logged after the notice.
                int? count = await Task.Run(() => AddressReferenceSave(filename));
                if (count != null) NotificationShow(Title, $"Zakończono zapisywanie adresów pliku\r\n{filename}\r\nRekordów: {count}", NotificationType.Success);
                string elapsedTime = diag.Stop();
                logger.Info($"Zapisywanie bazy adresów referencyjnych,  {elapsedTime}");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }

        private async void AddressReferenceDeleteRecord_Click(object sender, RoutedEventArgs e)
        {

            string quest = "Potwierdzenie operacji spowoduje usunięcie wszystkich danych w tabeli adresów referencyjnych.\r\nCzy potwierdzasz zamiar usunięcia danych?";
            var result = await this.ShowMessageAsync("Potwierdź", quest, MessageDialogStyle.AffirmativeAndNegative);
            // Only an explicit Negative answer stops here. After confirmation, every reference
            // address is deleted, whatever filters are active.
            if (result == MessageDialogResult.Negative) return;

            string msg = "Usuwanie adresów referencyjnych z bazy danych.\r\n" +
                filenamePartial + "\r\nKonieczny będzie ponowny import danych.";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                var diag = new TimeDiagnostic();
                await Task.Run(() => AddressReferenceDeleteFromDatabase());
                NotificationShow(Title, $"Zakończono usuwanie adresów  referencyjnych z tabeli.", NotificationType.Success);
                logger.Info($"Usuwanie adresów referencyjnych, {diag.Stop()}");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }
        #endregion
        #region TAB 2 SIDUSIS
        private void SidusisAddressSelectRecordsOnPage(object sender, RoutedEventArgs e)
        {
            try
            {
                // Toggle: with nothing selected the whole coverage grid is selected, otherwise the
                // selection is cleared.
                if (dataGridScope.SelectedItems.Count == 0)
                    dataGridScope.SelectAll(false);
                else
                    dataGridScope.ClearSelections(false);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        private async void SidusisAddressImport_Click(object sender, RoutedEventArgs e)
        {
            var filename = WindowDialogHelper.OpenFile();
            // Unlike the reference import, a missing file name is reported with a warning notice.
            if (string.IsNullOrEmpty(filename))
            {
                NotificationShow(Title, $"Nie wybrano pliku z danymi zasiegów (sidusis)", NotificationType.Warning);
                return;
            }
            string msg = "Import adresów susidus.\r\n" + filename + "\r\nZapisanych w pliku csv o prawidłowej strukturze.";
            msg += "\r\nOpisanych w pliku 'SIDUSIS-standardy-technologiczne.pdf' dostępnego na stronie projektu";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                // The count shown is the size of NetworkCoverageList after ImportNetworkCoverage
                // finishes.
                int? count = await Task.Run(() => ImportNetworkCoverage(filename));
                if (count != null) NotificationShow(Title, $"Zakończono importowanie pliku\r\n{filename}\r\nWczytano rekordów: {count}", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }

        }
        /// <summary>
        /// Uaktualnienie parametrów  informacji o zasiegu dla wybranych w liscie rekordów.
        /// PARAMETRY SIDUSIS ustawiane są w obsłudze zdarzenia Technology_SelectionChanged 
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void SidusisAddressUpdate_Click(object sender, RoutedEventArgs e)
        {

            // items collects the selected coverage rows after the current dictionary defaults have
            // been written into them.
            var items = new List<ZASIEG_SIECI>();
            string msg = $"Aktualizacja parametrów susidus";
            // The message reads each default's NAME. Only CoverageTypeDefault is read null-safely
            // here, so a missing coverage type shows as blank in the message but throws in the
            // loop below, where the catch reports it.
            msg += $"\r\nMEDIUM\t\t{model.TransmissionMediaDefault.NAME}";
            msg += $"\r\nTECHNOLOGIA\t{model.TechnologyDefault.NAME}";
            msg += $"\r\nDOWNLINK\t{model.DownlinkDefault.NAME}";
            msg += $"\r\nUPLINK\t\t{model.UplinkDefault.NAME}";
            msg += $"\r\nRODZAJ ZASIĘGU\t{model.CoverageTypeDefault?.NAME}";
            msg += $"\r\nHURTOWA\t{model.ServiceWholesaleDefault.NAME}";
            msg += $"\r\nDETALICZNA\t{model.ServiceRetailDefault.NAME}";
            msg += $"\r\nOPERATOR\t{(model.Configura.IS_OPERATOR == true ? model.OperatorDefault.IDENTYFIKATOR : model.Configura.OPERATOR_TEXT)}";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                // The selected rows themselves are changed, not copies, and the same objects are
                // then passed to the worker to be stored.
                foreach (ZASIEG_SIECI context in dataGridScope.SelectedItems)
                {
                    context.MEDIUM_TRANS = model.TransmissionMediaDefault.NAME;
                    context.TECHNOLOGIA = model.TechnologyDefault.NAME;
                    context.DOWNLINK = model.DownlinkDefault.NAME;
                    context.UPLINK = model.UplinkDefault.NAME;
                    context.RODZAJ_ZASIEGU = model.CoverageTypeDefault.NAME;
                    context.HURTOWA = model.ServiceWholesaleDefault.NAME;
                    context.DETALICZNA = model.ServiceRetailDefault.NAME;
                    // Same operator rule as in SidusisParameterUpdate: the default operator's
                    // IDENTYFIKATOR only when IS_OPERATOR is true, else OPERATOR_TEXT.
                    context.OPERATOR = model.Configura.IS_OPERATOR == true ? model.OperatorDefault.IDENTYFIKATOR : model.Configura.OPERATOR_TEXT;
                    items.Add(context);
                }
                int result = await Task.Run(() => AddressSidusisUpdate(items));
                NotificationShow(Title, $"Zakończono aktualizację parametrów\r\nAktualizowano {result} adresów", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }

        private async void SidussisAddresCoverageUpdate_Click(object sender, RoutedEventArgs e)
        {
            var items = new List<ZASIEG_SIECI>();
            // This expects exactly one dictionary entry flagged ISDEFAULT and one flagged
            // IS_DEFAULT_A. SingleOrDefault throws when there is more than one, and reading NAME
            // of no match throws; either is shown as an error notice before the dialog opens.
            string coverageType, coverageTypeAlternative;
            try
            {
                coverageType = model.CoverageType.SingleOrDefault(o => o.ISDEFAULT == true).NAME;
                coverageTypeAlternative = model.CoverageType.SingleOrDefault(o => o.IS_DEFAULT_A == true).NAME;
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
                return;
            }

            string msg = $"Zmiana typu zasięgu dla wybranych adresów.\r\nDla wybranych adresów zostanie dokonana zamiana na:";
            msg += $"\r\n\tJeżeli był {coverageType} => {coverageTypeAlternative}";
            msg += $"\r\n\tJeżeli był {coverageTypeAlternative} => {coverageType}";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                foreach (ZASIEG_SIECI context in dataGridScope.SelectedItems)
                {
                    // Only equality with the default type is tested. A row holding the default
                    // becomes the alternative; a row holding the alternative becomes the default;
                    // a row holding any other value also becomes the default.
                    context.RODZAJ_ZASIEGU = context.RODZAJ_ZASIEGU ==
                        coverageType ?
                        coverageTypeAlternative : coverageType;
                    items.Add(context);
                }
                int result = await Task.Run(() => SidusisAddressCoverageUpdate(items));
                NotificationShow(Title, $"Zakończono aktualizację zasięgu na teoretyczny\r\nAktualizowano {result} adresów", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }
        private async void SidusisAddressDeleteItems_Click(object sender, RoutedEventArgs e)
        {
            var items = new List<ZASIEG_SIECI>();
            string msg = $"Usuwanie zaznaczonych adresów z sidusis.";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                // The selection is copied on the UI thread before the worker deletes the rows and
                // reloads coverage and differences.
                foreach (ZASIEG_SIECI item in dataGridScope.SelectedItems) items.Add(item);
                int count = await Task.Run(() => SidusisAddressDeleteItems(items));
                NotificationShow(Title, $"Zakończono usuwanie adresów.\r\nUsunięto {count}", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }

        private async void SidusisAddresSave_Click(object sender, RoutedEventArgs e)
        {
            // Default name example: commune Alpha alone gives SIDUSIS-Alpha; with city Beta as
            // well, SIDUSIS-Alpha-Beta.
            string nameSuffix = string.IsNullOrEmpty(this.model.CommuneSelected) ? string.Empty : $"-{this.model.CommuneSelected}";
            nameSuffix += string.IsNullOrEmpty(this.model.CitySelected) ? string.Empty : $"-{this.model.CitySelected}";
            var filename = WindowDialogHelper.SaveFile("SIDUSIS" + nameSuffix);
            if (string.IsNullOrEmpty(filename))
            {
                NotificationShow(Title, "Nie wybrano pliku do zapisu.", NotificationType.Warning);
                return;
            }
            string msg = $"Zapisywanie adresów sidusis do pliku csv.\r\n{filename}\r\nZapisywane są adresy zgodne z wybranymi filtrami." +
                $"\r\n{model.CurrentFilterProperties()}";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                // SidusisAddressSave writes, compresses and reports the file to the model before
                // the count comes back, so the notice appears only after all of these steps.
                int? count = await Task.Run(() => SidusisAddressSave(filename));
                if (count != null) NotificationShow(Title, $"Zakończono zapisywanie pliku SIDUSIS\r\n{filename}\r\nRekordów: {count}", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }
        private async void SidusisAddressViewChange_Checked(object sender, RoutedEventArgs e)
        {
            // The label follows SidusisAddressIsNew as it stands when the handler runs: true means
            // only newly added coverage points are listed.
            string msgView = model.SidusisAddressIsNew == true ? "Tylko nowo dodane adresy." : "Wszystkie adresy sidusis.";
            string msg = "Zmiana widoku adresów sidusis.\r\n" + msgView;
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                await Task.Run(() => SidusisAddressViewChange());
                NotificationShow(Title, msgView, NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }

        private async void SidusisAddressRemove_Click(object sender, RoutedEventArgs e)
        {
            string msg = $"Potwierdzenie operacji spowoduje usunięcie wszystkich danych w tabeli adresów sudisus.\r\nCzy potwierdzasz zamiar usunięcia danych?";
            var result = await this.ShowMessageAsync("Potwierdź", msg, MessageDialogStyle.AffirmativeAndNegative);
            // Only an explicit Negative answer stops here. After confirmation, the whole coverage
            // table is emptied.
            if (result == MessageDialogResult.Negative) return;
            msg = "Usuwanie danych adresów sidusis";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                var diag = new TimeDiagnostic();
                await Task.Run(() => SidusisAddressRemove());
                logger.Info($"Usuwanie adresów sidusis, {diag.Stop()}");
                NotificationShow(Title, $"Zakończono usuwanie adresów z tabeli.", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }
        #endregion
        #region TAB 3.DIFFERENCE
        private void DifferenceSelectRecordsOnPage(object sender, RoutedEventArgs e)
        {
            try
            {
                // Same toggle as the coverage grid: select all when nothing is selected, otherwise
                // clear the selection.
                if (dataGridNotScope.SelectedItems.Count == 0)
                    dataGridNotScope.SelectAll(false);
                else
                    dataGridNotScope.ClearSelections(false);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }
        private async void DifferenceAnalysis_Click(object sender, RoutedEventArgs e)
        {
            string msg = $"Analiza różnic adresów.\r\nSprawdzanie adresów referencyjnych, których nie ma w danych adresów zasięgu (sidusis).";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                var diag = new TimeDiagnostic();
                // The run time of the difference refresh is logged after the success notice.
                await Task.Run(() => DifferenceShow());
                NotificationShow(Title, $"Zakończono analizę różnic adresów.", NotificationType.Success);
                logger.Info($"Analiza różnic adresowych, {diag.Stop()}");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }
        private async void DifferenceSave_Click(object sender, RoutedEventArgs e)
        {
            // Uses the WPF SaveFileDialog directly rather than WindowDialogHelper. The default
            // name is the upper-cased city filter plus -ROZNICA; with no city filter, it is just
            // -ROZNICA.
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.DefaultExt = ".csv";
            saveFileDlg.Filter = "Comma  (.csv)|*.csv";
            saveFileDlg.FileName = (model.CitySelected ?? string.Empty).ToUpper() + "-ROZNICA";

            Nullable<bool> result = saveFileDlg.ShowDialog();
            // ShowDialog returns a nullable bool; anything other than true, such as cancel or
            // closing the dialog, ends the handler here.
            if (result != true) return;
            string filename = saveFileDlg.FileName;

            var controller = await this.ShowProgressAsync("Proszę czekać...", string.Empty);
            try
            {
                await Task.Run(() => DifferenceSave(filename));
                NotificationShow(Title, $"Zakończono zapis adresów brakujących w Sidusis do pliku.", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        private async void DifferenceAddressSave_Click(object sender, RoutedEventArgs e)
        {
            SaveFileDialog saveFileDlg = new SaveFileDialog();
            saveFileDlg.DefaultExt = ".csv";
            saveFileDlg.Filter = "Comma  (.csv)|*.csv";
            // Default name example: a city filter of Kraków becomes
            // KRAKÓW-ROZNICA-BRAK-W-ADRESACH.
            saveFileDlg.FileName = (model.CitySelected ?? string.Empty).ToUpper() + "-ROZNICA-BRAK-W-ADRESACH";

            Nullable<bool> result = saveFileDlg.ShowDialog();
            if (result != true) return;
            string filename = saveFileDlg.FileName;
            var controller = await this.ShowProgressAsync("Proszę czekać...", string.Empty);
            try
            {
                await Task.Run(() => DifferenceAddressSave(filename));
                NotificationShow(Title, $"Zakończono zapis brakująych adresów pliku.", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }
        private async void DifferenceDelete_Click(object sender, RoutedEventArgs e)
        {
            var items = new List<BAZA_ADRESOWA>();
            string msg = $"Usuwanie wybranego zakresu adresów z listy brakujących.\r\nUsuwane adresy oznaczane są jako ukryte w zakładce Adresy Referencyjne.";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                // The selection is copied on the UI thread before the worker hides those
                // addresses.
                foreach (BAZA_ADRESOWA item in dataGridNotScope.SelectedItems) items.Add(item);
                int count = await Task.Run(() => DifferenceItemsDelete(items));
                NotificationShow(Title, $"Usuwanie zakresu adresów\r\nUkryto {items.Count} adresów", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen)
                    await controller.CloseAsync();
            }
        }
        /// <summary>
        /// Moves the selected difference rows into coverage as new points built by
        /// SidusisParameterUpdate, after checking that configuration allows it.
        /// </summary>
        private async void DifferenceAdd_Click(object sender, RoutedEventArgs e)
        {
            string quest;
            // Three configuration checks run before anything is added. Each shows a one-button
            // dialog and returns once it is acknowledged. The first requires an identifier prefix,
            // since SidusisParameterUpdate builds every new IDENTYFIKATOR from it.
            if (String.IsNullOrEmpty(model.Configura.IDENTIFIKATOR_PREFIX))
            {
                quest = "Przy obecnych ustawieniach aplikacji eksport do pliku csv jest niemożliwy !";
                quest += "\r\nWymagane jest ustawienie w konfiguracji wartości: IDENTYFIKATOR SIDUSIS";
                quest += "\r\nCzyli prefiksu identyfikatora punktu adresowego w zasięgu sieci.\r\nNp. ZAS";
                var result = await this.ShowMessageAsync("Błąd konfiguracji", quest, MessageDialogStyle.Affirmative);
                if (result == MessageDialogResult.Affirmative) return;
            }
            // When operator mode is off, a free-text operator is required, because it becomes the
            // OPERATOR value of every new point.
            if (model.Configura.IS_OPERATOR == false && String.IsNullOrEmpty(model.Configura.OPERATOR_TEXT))
            {
                quest = "Przy obecnych ustawieniach aplikacji dodawanie adresów jest niemozliwe !";
                quest += "\r\nKonfiguracja aplikacji jest ustawiona na brak operatora.";
                quest += "\r\nWymagane jest ustawienie wartości:\r\nJEŻELI NIE TO IDENTYFIKATOR np na wartość BOK";
                var result = await this.ShowMessageAsync("Błąd konfiguracji", quest, MessageDialogStyle.Affirmative);
                if (result == MessageDialogResult.Affirmative) return;
            }
            // In operator mode a default operator must be set. The text tells the user either to
            // pick one of the existing operators or to add the first one.
            if (model.Configura.IS_OPERATOR == true && model.OperatorDefault == null)
            {
                quest = "Przy obecnych ustawieniach aplikacji dodawanie adresów jest niemozliwe";
                quest += "\r\nKonfiguracja aplikacji jest ustawiona na wstawianie danych operatora.";
                if (model.Operator.Count > 0)
                    quest += "\r\nWymagane jest ustawienie operatora domyślnego w konfiguracji aplikacji.";
                else
                    quest += "\r\nWymagane jest dodanie nowego operatora w konfiguracji aplikacji.";
                var result = await this.ShowMessageAsync("Błąd konfiguracji", quest, MessageDialogStyle.Affirmative);
                if (result == MessageDialogResult.Affirmative) return;
            }
            var coverages = new List<ZASIEG_SIECI>();
            var addresses = new List<BAZA_ADRESOWA>();
            string msg = "Dodawanie adresu (ów) do susidus.\r\nDodawane adresy będą automatycznie aktualizowane wartościami słownikowymi paramterów sidusis,\r\nustawionymi w Parametry Sudisus";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                // All new points are built first, which advances IDENTYFIKATOR_LAST once per
                // selected row. Removal from the difference list waits until every selected row
                // has been read.
                foreach (BAZA_ADRESOWA context in dataGridNotScope.SelectedItems)
                {
                    var coverage = SidusisParameterUpdate(context);
                    coverages.Add(coverage);
                    addresses.Add(context);
                }
                // The in-memory lists are updated directly on the UI thread, moving each address
                // out of NotNetworkCoverageList and its new point into NetworkCoverageList,
                // instead of reloading from the database.
                foreach (BAZA_ADRESOWA item in addresses)
                {
                    this.model.NotNetworkCoverageList.Remove(item);
                }
                foreach (ZASIEG_SIECI item in coverages)
                {
                    this.model.NetworkCoverageList.Add(item);
                    // Points are stored one after another, each through its own worker run. A
                    // failure ends the loop: earlier points are stored, and later ones are neither
                    // added to NetworkCoverageList nor stored, although their addresses were
                    // already removed from the difference list.
                    await Task.Run(() => DifferenceItemsAdd(item));
                }
                NotificationShow(Title, $"Dodawanie zakresu adresów\r\nDodano {coverages.Count} adresów", NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
                // Runs after success or failure alike, so the stored counter matches the numbers
                // already handed out. Example: last value 41 and three selected rows yield ZAS42
                // to ZAS44, and 44 is saved even if storing ZAS43 failed.
                model.ConfigurationLastIdentityUpdate(model.Configura.IDENTYFIKATOR_LAST);
            }
        }
        #endregion
        #region TAB 4 SETTINGS
        private async void TabControl_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            var controller = await this.ShowProgressAsync(string.Empty, string.Empty);
            try
            {
            }
            catch
            {
            }
            finally
            {
                await controller.CloseAsync();
            }
        }
        #endregion

        private void OpenConfiguration_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The configuration window gets the database path and is shown modally. Only a
                // true result copies its configuration back.
                var dlg = new ConfigurationWindow(model.DatabaseFile);
                dlg.Owner = this;
                if (dlg.ShowDialog().Value)
                {
                    var configuration = dlg.DataContext as ConfigurationModel;
                    this.model.Configura = configuration.Configura;
                    // The dictionary is reloaded after the new configuration is in place.
                    // OperatorDefault is assigned last, so the dialog's choice is the value the
                    // model ends up with.
                    model.SidusisDictionaryLoad();
                    model.OperatorDefault = configuration.OperatorDefault;
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        private void Technology_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // This handler has no logic of its own; model.TechnologyChange reacts to the new
            // technology selection, and SidusisAddressUpdate_Click later reads the defaults it
            // leaves.
            model.TechnologyChange();
        }

        private async void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            string msg = "Wczytywanie danych:\r\n\tADRESÓW REFERENCYJNYCH.\r\n\tADRESÓW SIDUSIS.";
            // Any value other than false leads to the line announcing the automatic analysis of
            // missing addresses.
            if (model.Configura.IS_ANALIZE_DIFF == false)
                msg += "\r\nRóżnice adresowe nie są analizowane automatycznie.\r\nJeżeli chcesz aby analiza była robiona przy otwarciu programu ustaw opcję w koniguracji.";
            else
            msg += "\r\n\tAUTOMATYCZNA ANALIZA BRAKUJĄCYCH ADRESÓW";
            msg += "\r\nPrzy znacznej ilości danych proces ten może trochę potrwać";
            var controller = await this.ShowProgressAsync("Proszę czekać...", msg);
            controller.Canceled += Progressdialog_Canceled;
            try
            {
                var diag = new TimeDiagnostic();
                // The async lambda awaits LoadFromDatabase, so the outer await ends only when both
                // refreshes are done, and any exception reaches the catch below.
                await Task.Run(async () => { await LoadFromDatabase(); });
                logger.Info($"Ładowanie danych przy otwarciu aplikacji, {diag.Stop()}");
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                if (controller.IsOpen) await controller.CloseAsync();
            }
        }
        private void MetroWindow_Closed(object sender, EventArgs e)
        {
            try
            {
                // A backup is made only when IS_BACKUP is true. The target is BACKUP_FOLDER, or,
                // when that is empty, a SIDUSIS-DB-BACKUP folder under the user's roaming
                // application data; the folder is created if it is missing.
                if (model.Configura.IS_BACKUP==true)
                {
                    string folder;

                    if (!String.IsNullOrEmpty(model.Configura.BACKUP_FOLDER))
                        folder = model.Configura.BACKUP_FOLDER;
                    else
                        folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData),
                            "SIDUSIS-DB-BACKUP");

                    if (!Directory.Exists(folder))
                        Directory.CreateDirectory(folder);
                    // Backups are named by the current date with overwrite enabled. Several closes
                    // on the same day keep only the last copy. Closing the pooled connections first
                    // moves what the write-ahead log holds into the database file.
                    Microsoft.Data.Sqlite.SqliteConnection.ClearAllPools();
                    // The source is destination, the same path that was handed to the model at
                    // startup.
                    File.Copy(destination, Path.Combine(folder, $"SIDUSIS-{DateTime.Now.ToShortDateString()}.db"), true);
                }
                // Ends the whole application once the main window has closed, after the optional
                // backup.
                System.Windows.Application.Current.Shutdown();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        private void GridComboBoxColumn_Changed(object sender, EventArgs e)
        {

        }

        private void dataGridScope_CurrentCellDropDownSelectionChanged(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellDropDownSelectionChangedEventArgs e)
        {
            // Finds the row object for the cell. With grouping active, the row index points into
            // the top-level group's display elements; otherwise it points into the plain record
            // list. Negative indexes and entries that are not records, such as group captions, are
            // skipped.
            var rowIndex = e.RowColumnIndex.RowIndex;
            if (rowIndex < 0)
                return;
            var displayElement = (dataGridScope.View.GroupDescriptions.Count != 0) ?
                dataGridScope.View.TopLevelGroup.DisplayElements[rowIndex]
                : dataGridScope.View.Records[rowIndex];
            if (!((Syncfusion.Data.NodeEntry)displayElement).IsRecords)
                return;

            var data1 = ((Syncfusion.Data.RecordEntry)displayElement).Data;
        }

        private void dataGridScope_CurrentCellEndEdit(object sender, Syncfusion.UI.Xaml.Grid.CurrentCellEndEditEventArgs e)
        {
            // The edited row is found as in CurrentCellDropDownSelectionChanged and stored as
            // "Aktualizuj parametry" stores it.
            var rowIndex = e.RowColumnIndex.RowIndex;
            if (rowIndex < 0)
                return;
            var displayElement = (dataGridScope.View.GroupDescriptions.Count != 0) ?
                dataGridScope.View.TopLevelGroup.DisplayElements[rowIndex]
                : dataGridScope.View.Records[rowIndex];
            if (!((Syncfusion.Data.NodeEntry)displayElement).IsRecords)
                return;
            try
            {
                // Stores just this one row synchronously on the UI thread, with no reload
                // afterwards.
                model.SidusisAddressUpdate(new List<ZASIEG_SIECI> { (ZASIEG_SIECI)((Syncfusion.Data.RecordEntry)displayElement).Data });
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        private async void Progressdialog_Canceled(object sender, EventArgs e)
        {
            // Shared by the progress dialogs, this only closes the dialog that raised Canceled.
            // The worker keeps running, which is why most handlers check IsOpen before closing.
            var controller = (ProgressDialogController)sender;
            await controller.CloseAsync();
        }
        private async void dataGridAddress_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                var selectedItem = dataGridAddress.SelectedItem as BAZA_ADRESOWA;
                if (selectedItem != null)
                {
                    // Coordinates are formatted with the invariant culture and six decimals, so
                    // the URL always uses a dot as the decimal separator. Example: 52.2297 becomes
                    // 52.229700 rather than 52,229700 under a Polish locale.
                    string szerokosc = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000000}", selectedItem.SZEROKOSC);
                    string dlugosc = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000000}", selectedItem.DLUGOSC);
                    string nazwa = selectedItem.MIEJSCOWOSC + " " + selectedItem.NR_DOMU;
                    // Only this grid also records a map marker, labelled with locality and house
                    // number, before the map is opened.
                    model.MarkersForMap.Add(new MapMarker() { Label = nazwa, Latitude = szerokosc, Longitude = dlugosc });
                    await OpenStreetMapBrowse(szerokosc, dlugosc);
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        private async void dataGridNotScope_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // Same coordinate formatting as the reference grid, but no marker is added to
                // MarkersForMap.
                var selectedItem = dataGridNotScope.SelectedItem as BAZA_ADRESOWA;
                if (selectedItem != null)
                {
                    string szerokosc = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000000}", selectedItem.SZEROKOSC);
                    string dlugosc = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000000}", selectedItem.DLUGOSC);
                    await OpenStreetMapBrowse(szerokosc, dlugosc);
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        private async void dataGridScope_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // The coverage grid holds ZASIEG_SIECI rows, so the cast differs, but the
                // coordinates are formatted the same way.
                var selectedItem = dataGridScope.SelectedItem as ZASIEG_SIECI;
                if (selectedItem != null)
                {
                    string szerokosc = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000000}", selectedItem.SZEROKOSC);
                    string dlugosc = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000000}", selectedItem.DLUGOSC);
                    await OpenStreetMapBrowse(szerokosc, dlugosc);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }
        private async Task<bool> OpenStreetMapBrowse(string szerokosc, string dlugosc)
        {
            // Opens the default browser on an OpenStreetMap search for the coordinates, with a map
            // fragment at zoom 18 centred on them. UseShellExecute must be true on .NET Core and
            // later for a URL to open this way.
            System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo($"https://www.openstreetmap.org/search?query={szerokosc}%20{dlugosc}#map=18/{szerokosc}/{dlugosc}") { UseShellExecute = true });
            return await Task.FromResult(true);
        }

        private async void OpenStreetMap_Click(object sender, RoutedEventArgs e)
        {
            // Uses the grid view's CurrentItem rather than SelectedItem. Nothing happens when it
            // is not a reference address.
            var selectedItem = dataGridNotScope.View.CurrentItem as BAZA_ADRESOWA;
            if (selectedItem != null)
            {
                string szerokosc = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000000}", selectedItem.SZEROKOSC);
                string dlugosc = string.Format(System.Globalization.CultureInfo.InvariantCulture, "{0:0.000000}", selectedItem.DLUGOSC);
                await OpenStreetMapBrowse(szerokosc, dlugosc);
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // Reloads the SIDUSIS dictionary through the model, the same call the constructor and
            // the configuration dialog make.
            model.SidusisDictionaryLoad();
        }

        internal void LicenseSet(string date)
        {
            // Stores the license date string exactly as given.
            model.LicenseDate = date;
        }

        /// <summary>
        ///  Informacja o licencji po aktywacji.
        /// </summary>
        /// <param name="license"></param>
        internal void LicenseSet(LicenseHelper license)
        {
            // Copies the demo flag and the expiry date into the model; the date is formatted with
            // the current culture's short date pattern.
            this.model.IS_DEMO = license.LicenseIsDemo;
            this.model.LicenseDate = license.LicenseDateExpired.ToShortDateString();
        }
        /// <summary>
        /// Kliknięcie przycisku BUY otwiera okno z danymi licencyjnymi.LicenseWindow
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void LicenseOpen_Click(object sender, RoutedEventArgs e)
        {
            // Opens the license window modally, owned by this window so it stays on top of it.
            var dlg = new LicenseWindow("Wersja demonstracyjna aplikacji\r\nJeżeli jesteś zainteresowany zakupem to");
            dlg.Title = "SIDUSIS";
            dlg.Owner = this;
            dlg.ShowDialog();
        }
    }

}
