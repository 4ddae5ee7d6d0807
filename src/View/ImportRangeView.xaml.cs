/*
 * Shows the results of network range imports and deletions, along with their errors. On load, a
 * non-cancelable progress dialog covers two background reads, one for import data and one for
 * delete data. Selecting a row in either grid, or switching tabs, asks the model to load that
 * row's errors into one shared error list, which can then be saved to a file. Every failure is
 * logged and shown as a seven-second notification instead of propagating.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Diagnostics;
using SidusisCoverage.Helper;
using NLog;
using SidusisCoverage.ViewModel;
using Notifications.Wpf;
using MahApps.Metro.Controls.Dialogs;
using MahApps.Metro.Controls;
using System.Threading.Tasks;

namespace SidusisCoverage.View
{
    /// <summary>
    /// Interaction logic for ImportRangeView.xaml
    /// </summary>
    public partial class ImportRangeView : MetroWindow
    {
        /// <summary>
        /// The single model instance is also the DataContext; the handlers rely on it holding both
        /// grids' data and the shared NetworkFileErrorList.
        /// </summary>
        private ImportRangeViewModel model = new ImportRangeViewModel();

        private static readonly NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

        public ImportRangeView()
        {

            InitializeComponent();
            DataContext = model;
        }

        private async void MetroWindow_Loaded(object sender, RoutedEventArgs e)
        {
            string msg = "Wczytywanie danych informacji o plikach.";

            var controller = await DialogManager.ShowProgressAsync(this,
                                               "Proszę czekać...",
                                               msg,
                                               isCancelable: false);
            // No progress value is passed to the reads, so the bar only shows activity.
            controller.SetIndeterminate();
            try
            {
                // The two reads run one after another on the thread pool, keeping the UI
                // responsive; if the import read throws, the delete read is skipped.
                await Task.Run(() => model.ImportNetworkRangeRead());
                await Task.Run(() => model.DeleteNetworkRangeRead());

            }
            catch (Exception ex)
            {
                logger.Error(ex);

                NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
            finally
            {
                // Closing in finally removes the progress dialog whether the reads succeed or
                // fail; without it, a failure would leave the dialog covering the window.
                await controller.CloseAsync();
            }

        }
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

        private void Hyperlink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The cast expects the event to come from a Hyperlink; any other source throws
                // InvalidCastException, which the catch below logs and reports.
                var hyperlink = (Hyperlink)e.OriginalSource;
                // UseShellExecute lets the operating system open the URI with its default handler;
                // on .NET Core and later, starting a URL as a process without it fails.
                Process.Start(new ProcessStartInfo(hyperlink.NavigateUri.AbsoluteUri) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        private async void Tab_Selected(object sender, RoutedEventArgs e)
        {
            try
            {
                int tabIndex = tabControl.SelectedIndex;

                // The list is cleared first so it never keeps errors belonging to the grid of the
                // previously shown tab.
                model.NetworkFileErrorList.Clear();

                // Tab index 1 reloads errors for the import grid's selected row, and index 0 for
                // the delete grid's; if that grid has no selected row, the list stays empty.
                if (dataGridNetworkRangeImport.SelectedItem != null && tabIndex == 1)
                {
                    await model.NetworkRangeImportErrorSelected(dataGridNetworkRangeImport.SelectedItem);
                }
                if (dataGridNetworkRangeDelete.SelectedItem != null && tabIndex == 0)
                {
                    await model.NetworkRangeDeleteErrorSelected(dataGridNetworkRangeDelete.SelectedItem);
                }

            }
            catch (Exception ex)
            {
                logger.Error(ex);

                NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);

            }

        }

        private async void ErrorSave_Click(object sender, RoutedEventArgs e)
        {
            string msg = "Zapisywanie pliku błędów.";
    
            var controller = await DialogManager.ShowProgressAsync(this,
                                               "Proszę czekać...",
                                               msg,
                                               isCancelable: false);
            controller.SetIndeterminate();

            try
            {
                // ErrorListSave is awaited directly rather than through Task.Run, and the progress
                // dialog stays up until it completes or fails.
                await model.ErrorListSave();
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);

            }
            finally
            {
                await controller.CloseAsync();
            }
        }

        /// <summary>
        /// SelectionChanged also fires when a row is deselected, so SelectedItem can be null; it is
        /// passed to the model unchanged.
        /// </summary>
        private async void dataGridNetworkRangeImport_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                await model.NetworkRangeImportErrorSelected(dataGridNetworkRangeImport.SelectedItem);
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

        /// <summary>
        /// Mirrors the import grid handler for the delete grid; both fill the same error list, so
        /// the last selection handled wins.
        /// </summary>
        private async void dataGridNetworkRangeDelete_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                await model.NetworkRangeDeleteErrorSelected(dataGridNetworkRangeDelete.SelectedItem);
            }
            catch (Exception ex)
            {
                logger.Error(ex);

                NotificationShow(this.Title, "Błąd:\r\n" + ex.Message + "\r\nSzczegółowe dane w pliku logu.", NotificationType.Error);
            }
        }

    }

}
