/*
 * Starts the application by checking the license before any main window exists. A valid license
 * opens the main window, with a title that marks demo or temporary licenses, and hands the window
 * the license helper. An invalid license shows only the license dialog with the helper's message.
 */
using System.Windows;
using System.Windows.Controls;
using SidusisCoverage.View;
using NLog;
using System.IO.Compression;
using MahApps.Metro.Controls.Dialogs;
using System.Data.SqlTypes;
using Microsoft.EntityFrameworkCore;

namespace SidusisCoverage
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        private readonly string appTitle = "SIDUSIS COVERAGE 2";


        public App()
        {
            // When the license dialog is the only window, closing it ends the process.
            ShutdownMode = ShutdownMode.OnLastWindowClose;
        }


        private void Application_Startup(object sender, StartupEventArgs e)
        {
            Helper.LicenseHelper licenseHelper = new Helper.LicenseHelper();

            bool licenseValid = licenseHelper.ValidateLicense();
          
            if (licenseValid)
            {
                // Demo is checked first, so a license that is both demo and temporary gets only
                // the DEMO prefix.
                MainWindow main = new MainWindow
                {
                    Title = licenseHelper.LicenseIsDemo ? "DEMO -" + appTitle :
                            licenseHelper.LicenseIsTemporary ? "TYMCZASOWA -" + appTitle : appTitle
                };
                main.LicenseSet(licenseHelper);
                main.Show();
            }
            else
            {
                LicenseView licenseView = new LicenseView(licenseHelper.LicenseMessage)
                {
                    Title = "SIDUSIS",
                };
                licenseView.ShowDialog();
            }
        }
    }
}
