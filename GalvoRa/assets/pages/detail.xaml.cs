/*
 * Shows one saved site entry as name/value rows, copies a row's value to the clipboard when it is
 * selected, and hands off to the edit page or deletes the entry. Rows are rebuilt from the Site on
 * each Loaded, before the favicon is awaited, so the list appears ahead of the icon.
 */
using GalvoRa.assets.core;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace GalvoRa.assets.pages
{
    /// <summary>
    /// Interaction logic for detail.xaml
    /// </summary>
    public partial class detail : Page
    {
        private Dictionary<string, string> fields;

        private JPApplication App;
        private JPSiteGroup group;
        private Site site;

        public detail(JPApplication App, JPSiteGroup group, Site site)
        {
            this.App = App;
            this.site = site;
            this.group = group;
            this.InitializeComponent();
        }

        private void fielSC(object sender, SelectionChangedEventArgs e)
        {
            // Items are KeyValuePair<string,string> from the fields dictionary, so dynamic reads
            // its Value; -1 means the selection was cleared.
            if (this.fiel.SelectedIndex != -1)
            {
                dynamic a = this.fiel.SelectedItem;

                Clipboard.SetText(a.Value);
            }
        }

        private void btnEditClick(object sender, RoutedEventArgs e)
        {
            this.App.mainWindow.frame.Navigate(new edit(this.App, this.group, this.site));
        }

        private void btnDeleteClick(object sender, RoutedEventArgs e)
        {
            // Remove's result gates everything: saving to App.PathSites, refreshing App.Icon's
            // menu and returning to the group's list happen only when the site was found.
            if (this.group.Remove(this.site))
            {
                this.App.Sites.Save(this.App.PathSites);
                this.App.Icon.UpdateMenu();
                this.App.mainWindow.frame.Navigate(new list(this.App, this.group));
            }
        }

        private async void pageLoaded(object sender, RoutedEventArgs e)
        {
            this.tbName.Text = site.Name;

            this.fields = new Dictionary<string, string>();

            if (!string.IsNullOrWhiteSpace(site.Name)) this.fields.Add("Name", site.Name);
            if (!string.IsNullOrWhiteSpace(site.Address)) this.fields.Add("Address", site.Address);
            if (!string.IsNullOrWhiteSpace(site.Login)) this.fields.Add("Login", site.Login);
            if (!string.IsNullOrWhiteSpace(site.Password)) this.fields.Add("Password", site.Password);
            if (!string.IsNullOrWhiteSpace(site.Mail)) this.fields.Add("Mail", site.Mail);
            // Group is always added, even when every other field is blank; custom keys must differ
            // from these fixed keys and from each other, since Dictionary.Add throws on a repeated
            // key.
            this.fields.Add("Group", group.Name);

            if (site.CustomFields != null)
                foreach (var item in site.CustomFields)
                    this.fields.Add(item.Key, item.Value);

            this.fiel.ItemsSource = this.fields;

            // Any failure while loading the icon is swallowed and leaves the favicon unset, as
            // does an empty or whitespace path.
            try
            {
                string tmp = await JPIconLoader.TaskIcon(this.site, this.App.PathIcon);
                if (!string.IsNullOrWhiteSpace(tmp)) this.imgFavicon.Source = new System.Windows.Media.Imaging.BitmapImage(new Uri(tmp));
            }
            catch { }
        }
    }
}
