using GalvoRa.assets.core;
using System.Windows;
using System.Windows.Controls;

namespace GalvoRa.assets.pages
{
    /// <summary>
    /// Interaction logic for cloudLogin.xaml
    /// </summary>
    public partial class cloudLogin : Page
    {
        private JPApplication App;

        public cloudLogin(JPApplication App)
        {
            this.App = App;
            this.InitializeComponent();

            // Runs when the page is rebuilt while a login is still in progress. It shows the busy
            // image instead of a second Sign in button.
            if (this.App.Drive.IsConnecting)
            {
                this.gridButtons.Visibility = Visibility.Hidden;
                this.imgProcces.Visibility = Visibility.Visible;
            }

            // Only the page on show listens, so a page that was left does not navigate on a later
            // login.
            Loaded += (sender, e) => this.App.Drive.Logined += Drive_Logined;
            Unloaded += (sender, e) => this.App.Drive.Logined -= Drive_Logined;
        }

        private void Drive_Logined()
        {
            App.mainWindow.frame.Navigate(new cloud(this.App));
        }

        private void btnSignClick(object sender, RoutedEventArgs e)
        {
            gridButtons.Visibility = Visibility.Hidden;
            imgProcces.Visibility = Visibility.Visible;
            App.Drive.Login();
        }
    }
}
