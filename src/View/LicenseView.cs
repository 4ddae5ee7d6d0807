using System;
using System.Windows;
using System.Windows.Controls;
using QLicense;

namespace SidusisCoverage.View
{
    /// <summary>
    /// Logika interakcji dla klasy LicenseView.xaml
    /// </summary>
    public partial class LicenseView : Window
    {
        /// <summary>
        /// Tworzy nowe okno dialogowe LicenseView.
        /// </summary>
        /// <param name="msg">Wiadomość wyświetlana na oknie dialogowym</param>
        public LicenseView(string msg)
        {
            InitializeComponent();
            Message.Text = msg;
            DataContext = this;
        }

        /// <summary>
        /// Write-only from outside; it must be set before the window loads, because the loaded
        /// handler copies it into the activation control.
        /// </summary>
        public Byte[] CertificatePublicKeyData
        {
            private get;
            set;
        }
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // AppName and the licence type identify which licence the control activates, and they
            // must be set before ShowUID displays the machine identifier.
            licActCtrl.AppName = "Sidusis - Adresy Zasięgu";
            licActCtrl.LicenseObjectType = typeof(SoftwareSidusis.SidusisLicense);
            licActCtrl.CertificatePublicKeyData = CertificatePublicKeyData;
            licActCtrl.ShowUID();
        }
    }
}
