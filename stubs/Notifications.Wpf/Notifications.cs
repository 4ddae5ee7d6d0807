// Stand-in for Notifications.Wpf (not served here): a toast window that closes by itself.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Notifications.Wpf
{
    public enum NotificationType { Information, Success, Warning, Error }

    public class NotificationContent
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public NotificationType Type { get; set; }
    }

    /// <summary>Shows each notice in a small window in the corner of the screen.</summary>
    public class NotificationManager
    {
        private readonly Dispatcher dispatcher;

        public NotificationManager(Dispatcher dispatcher = null)
        {
            this.dispatcher = dispatcher ?? Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// areaName is ignored and every notice gets its own corner window, unlike
        /// Notifications.Wpf, which shows it in the NotificationArea of that name.
        /// </summary>
        public void Show(NotificationContent content, string areaName = "", TimeSpan? expirationTime = null,
            Action onClick = null, Action onClose = null)
        {
            dispatcher.BeginInvoke(() =>
            {
                var text = new TextBlock { Text = content.Message, TextWrapping = TextWrapping.Wrap, Margin = new Thickness(10) };
                var window = new Window
                {
                    Title = $"{content.Type}: {content.Title}", Content = text, Width = 350, SizeToContent = SizeToContent.Height,
                    Topmost = true, ShowActivated = false, WindowStartupLocation = WindowStartupLocation.Manual,
                    Left = SystemParameters.WorkArea.Right - 360, Top = SystemParameters.WorkArea.Bottom - 200
                };
                text.MouseLeftButtonUp += (s, e) => { onClick?.Invoke(); window.Close(); };
                window.Closed += (s, e) => onClose?.Invoke();
                var timer = new DispatcherTimer { Interval = expirationTime ?? TimeSpan.FromSeconds(5) };
                timer.Tick += (s, e) => { timer.Stop(); window.Close(); };
                window.Show();
                timer.Start();
            });
        }
    }
}
