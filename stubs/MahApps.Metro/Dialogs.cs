// Stand-in for MahApps.Metro dialogs (not served here): message and progress dialogs on plain WPF windows.
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using MahApps.Metro.Controls;

namespace MahApps.Metro.Controls.Dialogs
{
    public enum MessageDialogStyle { Affirmative, AffirmativeAndNegative }

    public enum MessageDialogResult { Negative, Affirmative }

    public class MetroDialogSettings
    {
        /// <summary>
        /// This stub never reads it, unlike MahApps, which applies the font size to the dialog
        /// message.
        /// </summary>
        public double DialogMessageFontSize { get; set; }
    }

    /// <summary>Controls an open progress window; closing it ends the dialog.</summary>
    public class ProgressDialogController
    {
        private readonly Window window;
        private readonly ProgressBar bar = new ProgressBar { Height = 10, Margin = new Thickness(0, 10, 0, 0) };

        public event EventHandler Canceled;

        internal ProgressDialogController(MetroWindow owner, string title, string message, bool isCancelable)
        {
            var panel = new StackPanel { Margin = new Thickness(15) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap });
            panel.Children.Add(bar);
            if (isCancelable)
            {
                var cancel = new Button { Content = "Anuluj", HorizontalAlignment = HorizontalAlignment.Right, Margin = new Thickness(0, 10, 0, 0) };
                cancel.Click += (s, e) => Canceled?.Invoke(this, EventArgs.Empty);
                panel.Children.Add(cancel);
            }
            window = new Window
            {
                Title = title, Content = panel, Owner = owner, SizeToContent = SizeToContent.WidthAndHeight,
                MaxWidth = 600, WindowStartupLocation = WindowStartupLocation.CenterOwner, ResizeMode = ResizeMode.NoResize
            };
            window.Closed += (s, e) => IsOpen = false;
            IsOpen = true;
            window.Show();
        }

        public bool IsOpen { get; private set; }

        public void SetIndeterminate() => bar.IsIndeterminate = true;

        public Task CloseAsync()
        {
            if (IsOpen) window.Close();
            return Task.CompletedTask;
        }
    }

    public static class DialogManager
    {
        /// <summary>Asks the question and returns the answer the user gave.</summary>
        public static Task<MessageDialogResult> ShowMessageAsync(this MetroWindow window, string title, string message,
            MessageDialogStyle style = MessageDialogStyle.Affirmative, MetroDialogSettings settings = null)
        {
            var buttons = style == MessageDialogStyle.Affirmative ? MessageBoxButton.OK : MessageBoxButton.OKCancel;
            // A modal MessageBox blocks until the user answers, and the task is already complete
            // when it is returned, unlike MahApps, which shows the dialog inside the window and
            // completes the task when the dialog closes.
            var answer = MessageBox.Show(window, message, title, buttons);
            return Task.FromResult(answer == MessageBoxResult.OK ? MessageDialogResult.Affirmative : MessageDialogResult.Negative);
        }

        /// <summary>Opens a progress window over the owner; the controller closes it.</summary>
        public static Task<ProgressDialogController> ShowProgressAsync(this MetroWindow window, string title, string message,
            bool isCancelable = false, MetroDialogSettings settings = null)
        {
            return Task.FromResult(new ProgressDialogController(window, title, message, isCancelable));
        }
    }
}
