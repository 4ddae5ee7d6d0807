/*
 * Displays a license activation window. One constructor shows a message. When the window loads,
 * the activation control receives the app name, license type and certificate public key, then is
 * asked to show its UID.
 */
using ActivationControls4Wpf;
using SoftwareSidusis;
using System.Windows;
using System.Windows.Controls;

namespace SidusisCoverage {

	/// <summary>
	/// Interaction logic for LicenseWindow.xaml
	/// </summary>
	public partial class LicenseWindow : Window
	{
		private byte[] certPubicKeyData;

		public LicenseWindow(string msg)
		{
			InitializeComponent();
			Message.Text = msg;
			// Only this constructor binds the XAML to the window's own members.
			this.DataContext = this;
		}

		public LicenseWindow(byte[] certPubicKeyData)
		{
			InitializeComponent();
			this.certPubicKeyData = certPubicKeyData;
		}

		/// <summary>
		/// Callers must set this before the window loads, because Window_Loaded reads this property
		/// to configure the control.
		/// </summary>
		public byte[] CertificatePublicKeyData { private get; set; }
		private void Window_Loaded(object sender, RoutedEventArgs e)
		{
			licActCtrl.AppName = "Sidusis - Adresy Zasięgu";
			licActCtrl.LicenseObjectType = typeof(SidusisLicense);
			licActCtrl.CertificatePublicKeyData = CertificatePublicKeyData; 
			licActCtrl.ShowUID();
		}
	}
}
