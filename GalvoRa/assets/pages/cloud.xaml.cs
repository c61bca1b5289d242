/*
 * Shows the signed-in drive account on a page and lets the user log out or start a sync through
 * the shared JPApplication's Drive. The drive button passes true to Sync and the PC button passes
 * false. The text fields are filled once, on Loaded, so the figures shown do not refresh after a
 * sync finishes.
 */
using GalvoRa.assets.core;
using System;
using System.Windows;
using System.Windows.Controls;

namespace GalvoRa.assets.pages
{
    /// <summary>
    /// Interaction logic for cloud.xaml
    /// </summary>
    public partial class cloud : Page
    {
        private JPApplication App;

        public cloud(JPApplication App)
        {
            this.App = App;
            this.InitializeComponent();
        }

        private void btnLogoutClick(object sender, RoutedEventArgs e)
        {
            // Logout runs before the login page is built, so that page's constructor reads the
            // drive state after sign-out.
            App.Drive.Logout();
            App.mainWindow.frame.Navigate(new cloudLogin(App));
        }

        private async void btnSyncDriveClick(object sender, RoutedEventArgs e)
        {
            await App.Drive.Sync(true);
        }

        private async void btnSyncPCClick(object sender, RoutedEventArgs e)
        {
            await App.Drive.Sync(false);
        }

        private void pageLoaded(object sender, RoutedEventArgs e)
        {
            this.userAva.Source = this.App.Drive.User.Ava;
            this.tbUserName.Text = this.App.Drive.User.Name;

            this.tbSize.Text = $"Used space in drive - {this.App.Drive.RootFolderSize} KB";
            this.tbLastSync.Text = $"Last synchronization - {this.App.Drive.LastUpdate}";
        }
    }
}
