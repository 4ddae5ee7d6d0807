/*
 * Code-behind for a window that lists operator representatives and lets the user add, edit, save,
 * delete, download and send them, with the bound view model doing the data and server work. The
 * constructor hands the configuration to the view model and binds it, loading fills the list on a
 * background thread, and the click handlers set edit mode or run view model operations behind
 * progress and confirmation dialogs. Every handler logs its failures and shows an error toast.
 * When the window unloads, the current list is raised to subscribers through OperatorChanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;
using MahApps.Metro.Controls.Dialogs;
using SidusisCoverage.Model.SQL;

namespace SidusisCoverage.View
{
    /// <summary>
    /// Interaction logic for OperatorView.xaml
    /// </summary>
    public partial class OperatorView : MetroWindow
    {
        /// <summary>
        /// Raised once on unload with a snapshot of the operator list, so owners can refresh their
        /// own copies.
        /// </summary>
        public event EventHandler<List<OPERATOR>> OperatorChanged;
        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// One view model per window; it is both the DataContext and the target of every handler,
        /// so all shared state (list, current operator, edit flag) lives here.
        /// </summary>
        ViewModel.OperatorViewModel model = new ViewModel.OperatorViewModel();
        /// <summary>
        /// The configuration is assigned before the DataContext is set, so bindings see a
        /// configured model from the first evaluation.
        /// </summary>
        public OperatorView(CONFIG configuration)
        {
            InitializeComponent();
            model.Configuration = configuration;
            this.DataContext = model;
        }

        /// <summary>
        /// Handlers declared async void cannot pass exceptions to a caller, so each one catches
        /// everything and reports it through the log and a toast.
        /// </summary>
        private async void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The read runs on a thread-pool thread to keep the UI responsive; an exception
                // inside the task is rethrown by await and lands in the catch below.
                await Task.Run(() => model.OperatorList = model.OperatorItemsRead());
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
        }

        private void MetroWindow_Unloaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // ToList builds a new List, so subscribers get a list they can keep even if the
                // view model's collection changes later.
                OperatorChanged?.Invoke(this, model.OperatorList.ToList());
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
        }

        private void DataGridOperator_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // Passes the raw selected row, which is null when the selection is cleared; the
                // view model decides what that means.
                model.OperatorSelection(dataGridOperator.SelectedItem);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
        }
        private void OperatorAdd_Click(object sender, RoutedEventArgs e)
        {
            logger.Debug("Wywołanie dodawania nowego operatora");
            try
            {
                // Edit mode is switched on first, then a blank OPERATOR replaces the current one,
                // so the edit form opens empty.
                model.IsEdit = true;
                model.OperatorDefault = new OPERATOR();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
        }

        /// <summary>
        /// Unlike adding, editing keeps the current OperatorDefault and only turns on edit mode.
        /// </summary>
        private void OperatorEdit_Click(object sender, RoutedEventArgs e)
        {
            logger.Debug("Wywołanie edycji operatora");
            model.IsEdit = true;
        }

        /// <summary>
        /// The progress dialog opens before the confirmation; the finally block closes it whether
        /// the user confirms, declines or an error occurs.
        /// </summary>
        private async void OperatorDelete_Click(object sender, RoutedEventArgs e)
        {
            logger.Debug("Wywołanie usuwania operatora");
            string msg = "Usuwanie danych przedstawiciela operatora z serwera SIDUSIS";
            var controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);
            controller.SetIndeterminate();
            try
            {
                // The identifier is read before OperatorDelete runs, so the success toast names
                // the operator as it was before deletion.
                string identifier = model.OperatorDefault.IDENTYFIKATOR;
                var result = await DialogManager.ShowMessageAsync(this, this.Title, "Usunąć operatora ?\r\n" + model.OperatorDefault.IDENTYFIKATOR, MessageDialogStyle.AffirmativeAndNegative);
                if (result == MessageDialogResult.Affirmative)
                {
                    await model.OperatorDelete();
                    this.NotificationShow(this.Title, "USUNIĘTO OPERATORA " + identifier, Notifications.Wpf.NotificationType.Success);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Downloads representatives from the server through the view model while an indeterminate
        /// progress dialog is shown.
        /// </summary>
        private async void OperatorsGet_Click(object sender, RoutedEventArgs e)
        {
            logger.Debug("Wywołanie pobierania danych  przedstawicieli operatora");
            string msg = "Pobieranie danych przedstawicieli operatora z serwera SIDUSIS";
            var controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);
            controller.SetIndeterminate();
            try
            {
                await model.RepresentativesGetAsync();
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }


        /// <summary>
        /// Validation runs before any dialog opens, so the early return below has no progress
        /// controller to close.
        /// </summary>
        private async void OperatorSave_Click(object sender, RoutedEventArgs e)
        {
            logger.Debug("Wywołanie zapisu danych operatora");
            string errors = string.Empty;
            // On failure, errors holds the reasons, which are shown in a smaller-font message box.
            if (!ViewModel.OperatorViewModel.ValidateOperatorModel(model.OperatorDefault, out errors))
            {
                string msgError = "Nie można zapisać operatora, ponieważ:\r\n" + errors;
                await DialogManager.ShowMessageAsync(this, "Błąd konfiguracji", msgError, MessageDialogStyle.Affirmative, new MetroDialogSettings() { DialogMessageFontSize = 12 });
                return;
            }
            string msg = "Zapisywanie danych  przedstawiciela operatora.";
            var controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);
            controller.SetIndeterminate();
            try
            {
                // Captured before saving so the toast shows the identifier that was confirmed.
                string identifier = model.OperatorDefault.IDENTYFIKATOR;
                var result = await DialogManager.ShowMessageAsync(this, this.Title, "Czy zapisać dane operatora?\r\n" + identifier, MessageDialogStyle.AffirmativeAndNegative);
                if (result == MessageDialogResult.Affirmative)
                {
                    await model.OperatorSave();
                    this.NotificationShow(this.Title, "ZAPISANO DANE OPERATORA " + identifier, Notifications.Wpf.NotificationType.Success);
                }
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// Leaves edit mode without calling the view model, so nothing is saved.
        /// </summary>
        private void OperatorCancel_Click(object sender, RoutedEventArgs e)
        {
            model.IsEdit = false;
        }

        /// <summary>
        /// Sends only the rows selected in the grid; the confirmation text tells the user that
        /// records with local status are the ones added.
        /// </summary>
        private async void OperatorsSend_Click(object sender, RoutedEventArgs e)
        {
            logger.Info("Wywołanie wysyłania operatorów do serwera SIDUSIS");
            string quest = "Dodawanie danych  przedstawicieli operatora do serwera SIDUSIS.\r\nDodane zostaną te dane, które mają status (lokalny)";
            var result = await DialogManager.ShowMessageAsync(this, "Potwierdź", quest, MessageDialogStyle.AffirmativeAndNegative);
            // Only an explicit Negative answer stops the send; any other result continues.
            if (result == MessageDialogResult.Negative) return;
            string msg = "Dodawanie  przedstawicieli operatora do serwera SIDUSIS.\r\nAktulizacja danych lokalnych danymi serwerowymi, oraz zmiana statusu na online";
            var controller = await DialogManager.ShowProgressAsync(this, "Proszę czekać...", msg, false);
            controller.SetIndeterminate();
            try
            {
                // Cast throws if any selected item is not an OPERATOR; that exception is caught
                // below like any send failure.
                var records = dataGridOperator.SelectedItems.Cast<OPERATOR>().ToList();
                await model.RepresentativeSendApi(records);
                this.NotificationShow(this.Title, "WYSŁANO DANE OPERATORA", Notifications.Wpf.NotificationType.Success);
            }
            catch (Exception ex)
            {
                logger.Error(ex);
                this.NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", Notifications.Wpf.NotificationType.Error);
            }
            finally
            {
                await controller.CloseAsync();
            }
        }
        /// <summary>
        /// Shows a toast with the given title, message and severity.
        /// </summary>
        private void NotificationShow(string title, string msg, Notifications.Wpf.NotificationType type)
        {
            var notificationManager = new Notifications.Wpf.NotificationManager();
            // A new NotificationManager is created for each call, and the toast stays visible for
            // seven seconds.
            notificationManager.Show(new Notifications.Wpf.NotificationContent { Title = title, Message = msg, Type = type }, "", TimeSpan.FromSeconds(7), null, null);
        }
    }
}
