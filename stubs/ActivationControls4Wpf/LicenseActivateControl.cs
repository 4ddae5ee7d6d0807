// Stand-in for the ActivationControls4Wpf licence activation control (not served here): it shows this
// machine's identifier for the licence request; it issues and accepts no licence.
using System;
using System.Windows.Controls;

namespace ActivationControls4Wpf
{
    public class LicenseActivateControl : UserControl
    {
        private readonly TextBox uid = new TextBox { IsReadOnly = true, Margin = new System.Windows.Thickness(0, 5, 0, 0) };

        public LicenseActivateControl()
        {
            var panel = new StackPanel();
            panel.Children.Add(new TextBlock { Text = "Identyfikator komputera:" });
            panel.Children.Add(uid);
            Content = panel;
        }

        public string AppName { get; set; }
        public Type LicenseObjectType { get; set; }
        public byte[] CertificatePublicKeyData { get; set; }

        /// <summary>Shows the identifier of this machine for the application named in AppName.</summary>
        public void ShowUID()
        {
            uid.Text = $"{AppName}: {Environment.MachineName}-{Environment.ProcessorCount}-{Environment.OSVersion.Version}";
        }
    }
}
