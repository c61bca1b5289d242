/*
 * Shows the sites of one group, with a live name filter and buttons to open, edit or delete the
 * selected site. pageLoaded copies group.Sites into SiteDisplay, which is the list's source.
 * Filtering and deletion change only that copy and then call Items.Refresh, because a plain List
 * raises no change notices. A site is deleted through group.Remove; only when that succeeds is the
 * store saved, the App.Icon menu rebuilt and the count in the title updated.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using GalvoRa.assets.core;

namespace GalvoRa.assets.pages
{
    /// <summary>
    /// Логика взаимодействия для list.xaml
    /// </summary>
    public partial class list : Page
    {
        private JPApplication App;
        private JPSiteGroup group;

        /// <summary>
        /// Null until pageLoaded runs, so the search handler relies on the page having loaded.
        /// </summary>
        private List<Site> SiteDisplay;

        public list(JPApplication App, JPSiteGroup group)
        {
            this.App = App;
            this.group = group;

            InitializeComponent();
        }

        /// <summary>
        /// Ищем в списке подходящее по названию
        /// </summary>
        private void tbSearchTextChanged(object sender, TextChangedEventArgs e)
        {
            // Matching ignores case: "mail" matches both "Gmail" and "MAIL box". Empty or
            // whitespace-only text restores the whole group.
            String text = tbSearch.Text;

            if (!String.IsNullOrWhiteSpace(text))
            {
                SiteDisplay.Clear();
                if (! String.IsNullOrWhiteSpace(text))
                    foreach (Site site in group.Sites)
                        if (site.Name.IndexOf(text, StringComparison.OrdinalIgnoreCase) > -1)
                            SiteDisplay.Add(site);
            }
            else
            {
                SiteDisplay.Clear();
                SiteDisplay.AddRange(group.Sites);
            }

            sites.Items.Refresh();
        }

        /// <summary>
        /// Удаляем выбранный сайт
        /// </summary>
        private void btnDeleteClick(object sender, RoutedEventArgs e)
        {
            if (sites.SelectedIndex != -1)
            {
                Site site = (Site)sites.SelectedItem;

                if (group.Remove(site))
                {
                    App.Sites.Save(App.PathSites);
                    // The site is removed from both the group and the filtered copy, so the
                    // current view stays in step without rerunning the search.
                    SiteDisplay.Remove(site);
                    sites.Items.Refresh();
                    App.Icon.UpdateMenu();
                    // Title reads "name, count", for example "Work, 4".
                    lbTitle.Text = String.Format("{0}, {1}", group.Name, group.Count);

                    App.NeedUpdateDrive = true;
                }
            }
        }

        /// <summary>
        /// Открываем выбранный сайт
        /// </summary>
        private void btnOpenClick(object sender, RoutedEventArgs e)
        {
            if (sites.SelectedIndex != -1)
            {
                Site site = (Site)sites.SelectedItem;

                App.mainWindow.frame.Navigate(new detail(App, group, site));
            }
        }

        /// <summary>
        /// Открывает редактирор сайта
        /// </summary>
        private void btnEditClick(object sender, RoutedEventArgs e)
        {
            if (sites.SelectedIndex != -1)
            {
                Site site = (Site)sites.SelectedItem;

                App.mainWindow.frame.Navigate(new edit(App, group, site));
            }
        }

        /// <summary>
        /// Когда страница была загружена
        /// </summary>
        private void pageLoaded(object sender, RoutedEventArgs e)
        {
            lbTitle.Text = String.Format("{0}, {1}", group.Name, group.Count);

            SiteDisplay = new List<Site>();
            SiteDisplay.AddRange(group.Sites);

            sites.ItemsSource = SiteDisplay;
            sites.Items.Refresh();
        }
    }
}
