/*
 * A WPF configuration dialog binds a ConfigurationModel as its data context, loads configuration
 * and operator items when built, and passes button and selection events to model methods. Each
 * handler wraps its work in try/catch, logging the exception and showing a toast, so no exception
 * escapes an async void handler. Saving the configuration validates it, asks for confirmation,
 * persists configuration and dictionary, then closes with DialogResult true. Operator save, delete
 * and add all act on model.OperatorDefault, and only save validates it first.
 */
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using Notifications.Wpf;
using SidusisCoverage.ViewModel;
using System;
using System.Windows;
using System.Windows.Controls;

namespace SidusisCoverage.Windows
{
    /// <summary>
    /// Logika interakcji dla klasy ConfigurationWindow.xaml
    /// </summary>
    public partial class ConfigurationWindow : MetroWindow
    {
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();
        private ConfigurationModel model = new ConfigurationModel();
        /// <summary>
        /// The database path is stored on the model before ConfigurationRead and OperatorItemsRead
        /// run, so both calls run with it set; the list returned by OperatorItemsRead becomes
        /// model.Operator.
        /// </summary>
        public ConfigurationWindow(string databaseFile)
        {
            InitializeComponent();
            model.DatabaseFile = databaseFile;
            this.DataContext = model;
            model.ConfigurationRead();
            model.Operator = model.OperatorItemsRead();
        }
        private async void Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string errors = string.Empty;
                // On failed validation the collected error text is shown in a one-button dialog
                // and the handler returns without asking to save or persisting anything.
                if (!ConfigurationModel.ValidateModel(model.Configura, out errors))
                {
                    string msg = $"Nie można zapisać konfiguracji, ponieważ\r\n{errors}";
                    await this.ShowMessageAsync("Błąd konfiguracji", msg, MessageDialogStyle.Affirmative,
                        new MetroDialogSettings() { DialogMessageFontSize = 12 });
                    return;
                }
                MessageDialogResult result = await this.ShowMessageAsync(this.Title,
                                $"Zapisać zmiany w konfiguracji?", MessageDialogStyle.AffirmativeAndNegative);
                if (result == MessageDialogResult.Affirmative)
                {
                    // Saved before the window closes, so a failing save leaves it open with the edits.
                    model.ConfigurationSave();
                    model.DictionarySave();

                    // DialogResult becomes true only on this confirmed-save path, so a caller that
                    // opened the window modally can tell a save from a plain close.
                    Window.GetWindow(this).DialogResult = true;
                    Window.GetWindow(this).Close();
                    this.Close();
                }
            }
            catch (Exception ex)
            {
                // The log gets the full exception while the toast shows only its message and
                // points to the log file.
                logger.Error(ex);
                NotificationShow(this.Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }
        private async void OperatorSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                string errors = string.Empty;
                // Only the operator being edited is validated here, not the rest of the
                // configuration.
                if (!ConfigurationModel.ValidateOperatorModel(model.OperatorDefault, out errors))
                {
                    string msg = $"Nie można zapisać operatora, ponieważ\r\n{errors}";
                    await this.ShowMessageAsync("Błąd konfiguracji", msg, MessageDialogStyle.Affirmative,
                        new MetroDialogSettings() { DialogMessageFontSize = 12 });
                    return;
                }
                // The identifier is captured before the awaited save so the success toast names
                // the operator that was confirmed.
                string identifier = model.OperatorDefault.IDENTYFIKATOR;
                MessageDialogResult result = await this.ShowMessageAsync(this.Title,
                    $"Czy zapisać dane operatora?\r\n{identifier}", MessageDialogStyle.AffirmativeAndNegative);
                if (result == MessageDialogResult.Affirmative)
                {
                    await model.OperatorSave();
                    NotificationShow(this.Title, $"Zapisano dane operatora {identifier}", NotificationType.Information);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(this.Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }
        private async void OperatorDelete_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Captured before OperatorDelete so the toast can still name the operator after it
                // is removed.
                string identifier = model.OperatorDefault.IDENTYFIKATOR;
                MessageDialogResult result = await this.ShowMessageAsync(this.Title,
                    $"Usunąć operatora ?\r\n{model.OperatorDefault.IDENTYFIKATOR}", MessageDialogStyle.AffirmativeAndNegative);
                if (result == MessageDialogResult.Affirmative)
                {
                    await model.OperatorDelete();
                    // Clearing the combo box selection after the delete keeps the removed operator
                    // from staying shown as selected.
                    cbOperatorSelected.SelectedItem = null;
                    NotificationShow(this.Title, $"Usunięto operatora {identifier}", NotificationType.Information);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(this.Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }
        private void OperatorAdd_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Adding only clears the selection and puts a fresh OPERATOR into OperatorDefault;
                // nothing is stored until OperatorSave_Click is confirmed.
                cbOperatorSelected.SelectedItem = null;
                model.OperatorDefault = new SQL.MODEL.OPERATOR();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(this.Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }
        private void Technology_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Every selection change calls TechnologyChange, and a failure there is logged and
                // shown instead of propagating to WPF.
                model.TechnologyChange();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(this.Title, $"Błąd:\r\n{ex.Message}\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }
        /// <summary>
        /// A new NotificationManager is made for each call; the toast stays seven seconds, with an
        /// empty area name and no click or close callbacks.
        /// </summary>
        private void NotificationShow(string title, string msg, NotificationType type)
        {
            var notificationManager = new NotificationManager();
            notificationManager.Show(new NotificationContent { Title = title, Message = msg, Type = type }, "", TimeSpan.FromSeconds(7), null, null);
        }
    }
}
