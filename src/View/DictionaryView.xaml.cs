/*
 * Code-behind for a MetroWindow in which ticking or unticking checkboxes across five levels of
 * TERYT entities (voivodeship, county, municipality, city, street) drives a DictionaryViewModel
 * that is also the window's DataContext. Every checkbox handler opens a non-cancelable progress
 * dialog, awaits one or more view model calls, and closes the dialog in a finally block.
 * Configuration.API_IS_USE is checked on each event and picks between the model's plain methods
 * and its File-suffixed ones. Exceptions raised inside the try blocks are logged and shown as a
 * toast through NotificationShow, not rethrown. When the window unloads, DictionaryChanged is
 * raised on a thread-pool thread.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using NLog;
using SidusisCoverage.Enums;
using SidusisCoverage.Model.SQL;
using SidusisCoverage.ViewModel;

namespace SidusisCoverage.View
{
    /// <summary>
    /// Logika interakcji dla klasy DictionaryView.xaml
    /// </summary>
    public partial class DictionaryView : MetroWindow
    {
        /// <summary>
        /// One NLog logger for the class. Every catch block writes the full exception here, which
        /// is what the log file mentioned in each error toast refers to.
        /// </summary>
        private static readonly Logger logger = LogManager.GetCurrentClassLogger();
        /// <summary>
        /// A single view model is created with the window and set as DataContext in the
        /// constructor. XAML bindings and every handler therefore work on the same object, and its
        /// state carries over from one checkbox event to the next for the window's lifetime.
        /// </summary>
        private readonly DictionaryViewModel model = new DictionaryViewModel();

        /// <summary>
        /// Raised only from MetroWindow_Unloaded, and there inside Task.Run. Subscribers therefore
        /// run on a thread-pool thread, not the UI thread, and must go through a Dispatcher before
        /// touching WPF objects.
        /// </summary>
        public event EventHandler DictionaryChanged;

        /// <summary>
        /// The handlers read this on every event instead of caching it, so a changed API_IS_USE
        /// takes effect on the next click. A null value makes each handler throw inside its try
        /// block, which ends in the log-and-toast path.
        /// </summary>
        public CONFIG Configuration { get; set; }

        /// <summary>
        /// Słownik TERYT
        /// </summary>
        /// <param name="configuration">Konfiguracja programu.</param>
        public DictionaryView(CONFIG configuration)
        {
            // InitializeComponent builds the XAML tree and wires up the handlers named in it.
            // DataContext is assigned only afterwards, so bindings resolve against the model once
            // it is set.
            InitializeComponent();

            DataContext = model;
            Configuration = configuration;
        }

        /// <summary>
        /// Wczytanie danych okna.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            string msg = "Pobieranie danych województw";
            // The false argument makes the dialog non-cancelable. The dialog is awaited before the
            // try block, so it is already showing when Load starts.
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);
            // Only the load dialog is switched to indeterminate. The other handlers leave the
            // default progress state, and nothing in this class advances it.
            controller.SetIndeterminate();

            try
            {
                // Load receives the whole configuration object. If it throws, the window stays
                // open with whatever data the model already holds, and the user gets only the
                // toast.
                await model.Load(Configuration);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                // Runs on both success and failure. Without it, a failed Load would leave the
                // modal progress overlay covering the window.
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Zamykanie okna.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MetroWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The null-conditional call does nothing when there are no subscribers. An
                // exception thrown by a subscriber on the pool thread surfaces at this await and
                // is handled by the catch below.
                await Task.Run(() => DictionaryChanged?.Invoke(this, new EventArgs()));
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
        }

        /// <summary>
        /// Zaznaczono CheckBox wojewódźtwa.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Voivodeship_Checked(object sender, RoutedEventArgs e)
        {
            // The as cast yields null when the checkbox's DataContext is not a TERYT_VOIVODESHIP.
            // Null is then passed on unchanged to ReferenceFileRead and VoivodeshipAdd. The
            // (CheckBox) cast sits outside the try block here, unlike in the delete handlers.
            TERYT_VOIVODESHIP entity = ((CheckBox)sender).DataContext as TERYT_VOIVODESHIP;

            string msg = "Pobieranie danych powiatów";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);

            try
            {
                // In API mode a single GetCounties call is made. In file mode this entity's
                // reference file is read from FOLDER_REFERENCE first, then GetCountiesFile runs.
                // Only the voivodeship level reads a reference file; lower levels call their File
                // methods directly.
                if (Configuration.API_IS_USE)
                    await model.GetCounties();
                else
                {
                    await model.ReferenceFileRead(entity, Configuration.FOLDER_REFERENCE);
                    await model.GetCountiesFile();
                }

                // In both branches the county fetch completes before VoivodeshipAdd is awaited.
                // The add always runs on the freshly fetched data.
                await model.VoivodeshipAdd(entity);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Odznaczono CheckBox wojewódźtwa.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Voivodeship_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unchecking does not read the sender's entity and works only from the model's own
            // state: fetch first, then refresh. The DATA_TYPE passed follows the level being
            // unchecked: voivodeship uses TERYT, county uses COUNTY, municipality uses
            // MUNICIPALITY, city uses CITY.
            string msg = "Pobieranie danych powiatów";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);

            try
            {
                if (Configuration.API_IS_USE)
                {
                    await model.GetCounties();
                    // The refresh follows the county fetch, and each branch pairs the fetch with
                    // its matching refresh: GetCounties with RefreshDictionary, GetCountiesFile
                    // with RefreshDictionaryFile.
                    await model.RefreshDictionary(DATA_TYPE.TERYT);
                }
                else
                {
                    await model.GetCountiesFile();
                    await model.RefreshDictionaryFile(DATA_TYPE.TERYT);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Zaznaczono CheckBox wybranych wojewódźtw do usunięcia.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void VoivodeshipSelected_Checked(object sender, RoutedEventArgs e)
        {
            string msg = "Usuwanie danych wybranych województw";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);
            
            try
            {
                // The bound entity is read through as, so a non-voivodeship DataContext sends null
                // to VoivodeshipDelete.
                await model.VoivodeshipDelete(((CheckBox)sender).DataContext as TERYT_VOIVODESHIP);
                // RefreshData is called without await, right after the delete completes. This is
                // the only selected-for-deletion handler that refreshes anything afterwards; the
                // county, municipality, city and street variants stop at the delete.
                model.RefreshData(DATA_TYPE.TERYT);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Zaznaczono CheckBox powiatu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void County_Checked(object sender, RoutedEventArgs e)
        {
            TERYT_COUNTY entity = ((CheckBox)sender).DataContext as TERYT_COUNTY;

            string msg = "Pobieranie danych gmin";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);

            try
            {
                // This follows the same pattern one level down: the municipality fetch runs before
                // CountyAdd receives the ticked county. File mode takes no entity or folder
                // argument here.
                if (Configuration.API_IS_USE)
                    await model.GetMunicipalities();
                else
                    await model.GetMunicipalitiesFile();

                await model.CountyAdd(entity);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Odznaczono CheckBox powiatu.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void County_Unchecked(object sender, RoutedEventArgs e)
        {
            // Unticking a county reuses the municipality fetch, then refreshes with
            // DATA_TYPE.COUNTY. The selected county is not passed anywhere.
            string msg = "Usuwanie danych gmin";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);

            try
            {
                if (Configuration.API_IS_USE)
                {
                    await model.GetMunicipalities();
                    await model.RefreshDictionary(DATA_TYPE.COUNTY);
                }
                else
                {
                    await model.GetMunicipalitiesFile();
                    await model.RefreshDictionaryFile(DATA_TYPE.COUNTY);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Zaznaczono CheckBox wybranych powiatów do usunięcia.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void CountySelected_Checked(object sender, RoutedEventArgs e)
        {
            string msg = "Usuwanie danych wybranych gmin";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);
            
            try
            {
                // Here the entity is read inside the try block. A sender that is not a CheckBox
                // then raises InvalidCastException into the catch, instead of escaping the async
                // void handler as it would in the Checked handlers.
                TERYT_COUNTY entity = ((CheckBox)sender).DataContext as TERYT_COUNTY;
                await model.CountyDelete(entity);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Zaznaczono CheckBox gminy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Municipality_Checked(object sender, RoutedEventArgs e)
        {
            TERYT_MUNICIPALITY entity = ((CheckBox)sender).DataContext as TERYT_MUNICIPALITY;

            string msg = "Pobieranie danych miejscowości";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);

            try
            {
                // This is the municipality-to-city step: GetCities or GetCitiesFile runs before
                // MunicipalityAdd, matching the fetch-then-add order of the levels above.
                if (Configuration.API_IS_USE)
                    await model.GetCities();
                else
                    await model.GetCitiesFile();

                await model.MunicipalityAdd(entity);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Odznaczono CheckBox gminy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Municipality_Unchecked(object sender, RoutedEventArgs e)
        {
            string msg = "Usuwanie danych miejscowości";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);

            try
            {
                if (Configuration.API_IS_USE)
                {
                    // Unticking a municipality fetches cities and refreshes with
                    // DATA_TYPE.MUNICIPALITY, mirroring County_Unchecked one level down.
                    await model.GetCities();
                    await model.RefreshDictionary(DATA_TYPE.MUNICIPALITY);
                }
                else
                {
                    await model.GetCitiesFile();
                    await model.RefreshDictionaryFile(DATA_TYPE.MUNICIPALITY);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Zaznaczono CheckBox wybranych gmin do usunięcia.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void MunicipalitySelected_Checked(object sender, RoutedEventArgs e)
        {
            string msg = "Usuwanie danych wybranych miejscowości";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);
            
            try
            {
                TERYT_MUNICIPALITY entity = ((CheckBox)sender).DataContext as TERYT_MUNICIPALITY;
                // The delete takes the entity straight from the checkbox. No fetch or refresh
                // follows, so any change to the displayed lists depends on what MunicipalityDelete
                // itself does.
                await model.MunicipalityDelete(entity);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Zaznaczono CheckBox miejscowości.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void City_Checked(object sender, RoutedEventArgs e)
        {
            TERYT_CITY entity = ((CheckBox)sender).DataContext as TERYT_CITY;

            string msg = "Pobieranie danych ulic";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);

            try
            {
                // City is the last level with a fetch. Ticking it loads streets through GetStreets
                // or GetStreetsFile, then awaits CityAdd.
                if (Configuration.API_IS_USE)
                    await model.GetStreets();
                else
                    await model.GetStreetsFile();

                await model.CityAdd(entity);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Odznaczono CheckBox miejscowości.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void City_Unchecked(object sender, RoutedEventArgs e)
        {
            string msg = "Usuwanie danych ulic";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);

            try
            {
                if (Configuration.API_IS_USE)
                {
                    await model.GetStreets();
                    // Unticking a city fetches streets again and refreshes with DATA_TYPE.CITY, in
                    // the same order as the other unchecked handlers.
                    await model.RefreshDictionary(DATA_TYPE.CITY);
                }
                else
                {
                    await model.GetStreetsFile();
                    await model.RefreshDictionaryFile(DATA_TYPE.CITY);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Zaznaczono CheckBox wybranych miejscowości do usunięcia.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void CitySelected_Checked(object sender, RoutedEventArgs e)
        {
            string msg = "Usuwanie danych wybranych miejscowości";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);
            
            try
            {
                TERYT_CITY entity = ((CheckBox)sender).DataContext as TERYT_CITY;
                // CityDelete runs by itself, with no follow-up refresh, just like the county and
                // municipality deletion handlers.
                await model.CityDelete(entity);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Zaznaczono CheckBox ulicy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Street_Checked(object sender, RoutedEventArgs e)
        {
            // Streets have no lower level, so ticking one skips the source branch and calls only
            // StreetAdd. The progress text is the same one City_Checked uses.
            string msg = "Pobieranie danych ulic";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);
            
            try
            {
                TERYT_STREET entity = ((CheckBox)sender).DataContext as TERYT_STREET;
                await model.StreetAdd(entity);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Odznaczono CheckBox ulicy.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void Street_Unchecked(object sender, RoutedEventArgs e)
        {
            string msg = "Usuwanie danych ulic";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);

            try
            {
                TERYT_STREET entity = ((CheckBox)sender).DataContext as TERYT_STREET;
                // Unticking a street and ticking it in the selected-for-deletion list both end in
                // StreetDelete with the bound entity, so the two paths share one model call.
                await model.StreetDelete(entity);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Zaznaczono CheckBox wybranych ulic do usunięcia.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void StreetSelected_Checked(object sender, RoutedEventArgs e)
        {
            string msg = "Usuwanie danych wybranych ulic";
            ProgressDialogController controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);
            
            try
            {
                TERYT_STREET entity = ((CheckBox)sender).DataContext as TERYT_STREET;
                // Unlike VoivodeshipSelected_Checked, no RefreshData follows this delete.
                await model.StreetDelete(entity);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Wyświetlenie powiadomienia.
        /// </summary>
        /// <param name="title">Tytuł.</param>
        /// <param name="msg">Wiadomość.</param>
        /// <param name="type">Rodzaj.</param>
        private void NotificationShow(string title, string msg, Notifications.Wpf.NotificationType type)
        {
            // A new NotificationManager is created on every call. Every caller passes the window's
            // Title and a message built from the exception text, and the toast disappears after
            // seven seconds.
            var manager = new Notifications.Wpf.NotificationManager();
            manager.Show(
                new Notifications.Wpf.NotificationContent
                {
                    Title = title,
                    Message = msg,
                    Type = type
                },
                expirationTime: TimeSpan.FromSeconds(7));
        }
    }
}
