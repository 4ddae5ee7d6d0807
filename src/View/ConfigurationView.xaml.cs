/*
 * Edits the application configuration in a window bound to a single view model. Loading fills the
 * model from the stored configuration, and edits reach the model through bindings and handlers.
 * Saving validates, asks for confirmation, then writes both the configuration and the model's
 * dictionary before closing. Handler failures are logged and shown as a short notification, except
 * a failure while loading.
 */
using SidusisCoverage.Helper;
using SidusisCoverage.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;
using SidusisCoverage.Properties;
using System.Configuration;

using MahApps.Metro.Controls;
using NLog;
using Notifications.Wpf;
using MahApps.Metro.Controls.Dialogs;
using System.Windows.Controls.Primitives;

namespace SidusisCoverage.View
{
    /// <summary>
    /// Interaction logic for ConfigurationView.xaml
    /// </summary>
    public partial class ConfigurationView : MetroWindow
    {
        /// <summary>
        /// This is the only model instance, and it is also the DataContext, so bindings and
        /// handlers work on the same configuration object.
        /// </summary>
        private ConfigurationViewModel model = new ConfigurationViewModel();

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public ConfigurationView()
        {

            InitializeComponent();
            DataContext = model;
        }

        private void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                model.Configuration = ConfigurationHelper.ConfigurationRead();
                
            }
            catch (Exception ex)
            {
                // Unlike the other handlers, a load failure is neither logged nor shown here; it
                // is wrapped with context and rethrown out of the Loaded event.
                throw new Exception("Pobierania konfiguracji", ex);
            }
        }

        private async void Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string errors = string.Empty;

                // Validation runs before any prompt; on failure, errors holds the text appended to
                // the message, and nothing is written while the window stays open with the edits.
                if (!ConfigurationViewModel.ValidateModel(model.Configuration, out errors))
                {
                    string msg = "Nie można zapisać konfiguracji, ponieważ\r\n" + errors;
                    await DialogManager.ShowMessageAsync(this, "Błąd konfiguracji", msg, MessageDialogStyle.Affirmative, new MetroDialogSettings() { DialogMessageFontSize = 12 });
                    return;
                }

                // Only an Affirmative answer saves; a Negative answer leaves the edits in the
                // window unsaved.
                MessageDialogResult result = await DialogManager.ShowMessageAsync(this, this.Title, "Zapisać zmiany w konfiguracji?", MessageDialogStyle.AffirmativeAndNegative);
                if (result == MessageDialogResult.Affirmative)
                {
                    // The configuration is written before the dictionary, so if DictionarySave
                    // throws, the configuration is already stored while the window stays open.
                    ConfigurationHelper.ConfigurationSave(model.Configuration);
                    model.DictionarySave();

                    // DialogResult can be set only on a window shown with ShowDialog; the window
                    // closes after the configuration is written, so a failing save leaves it open
                    // with the edits and a notification.
                    Window.GetWindow(this).DialogResult = true;
                    Window.GetWindow(this).Close();
                    this.Close();
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);

                NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        /// <summary>
        /// Forwards the technology choice to the model; an error is logged and reported, and the
        /// selection in the control is left as chosen.
        /// </summary>
        private void Technology_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                model.TechnologyChange();

            }
            catch (Exception ex)
            {
                logger.Error(ex);

                NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        /// <summary>
        /// Both folder handlers differ only in the key and instruction they pass to
        /// model.SelectFolder; errors from either are logged and reported the same way.
        /// </summary>
        private void SelectFolderReference_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string instruction = "Wskaż folder w którym znajdują się pliki adresów referencyjnych";
                model.SelectFolder("FOLDER_REFERENCE", instruction);
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        private void SelectFolderBackup_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string instruction = "Wskaż folder w którym zapisywane będą kopie bazy danych";
                model.SelectFolder("BACKUP_FOLDER", instruction);
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        /// <summary>
        /// Each call creates a new NotificationManager, and each notification expires after seven
        /// seconds.
        /// </summary>
        private void NotificationShow(string title, string msg, Notifications.Wpf.NotificationType type)
        {
            NotificationManager notificationManager = new NotificationManager();
            notificationManager.Show(new NotificationContent
            {
                Title = title,
                Message = msg,
                Type = type
            },
            areaName: "",
            expirationTime: TimeSpan.FromSeconds(7)
            );
        }
    }
}
