/*
 * Lists the site groups and lets the user open, add, edit, delete or empty a group, or write the
 * Favorite and Default groups to a text file. On load it builds displayGroups in a fixed order:
 * Favorite, then the custom groups, then Default. When the HideEmpty setting is on, groups with no
 * sites are skipped. The selection handler disables Edit and Delete for groups whose IsComon flag
 * is set. Changes that touch the store save App.Sites to App.PathSites and set
 * App.NeedUpdateDrive.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalvoRa.assets.core;

namespace GalvoRa.assets.pages
{
    /// <summary>
    /// Логика взаимодействия для listGroup.xaml
    /// </summary>
    public partial class listGroup : Page
    {
        private JPApplication App;
        /// <summary>
        /// A separate list rebuilt on each load, so deletion must update both it and
        /// App.Sites.CustomGroups.
        /// </summary>
        private List<JPSiteGroup> displayGroups;

        public listGroup(JPApplication App)
        {
            this.App = App;
            InitializeComponent();
        }

        /// <summary>
        /// При загрузке формы
        /// </summary>
        private void pageLoaded(object sender, RoutedEventArgs e)
        {
            displayGroups = new List<JPSiteGroup>();

            // Example: Favorite with 0 sites, custom group A with 3 and Default with 2 gives a
            // list of A then Default.
            if (Properties.Config.Default.HideEmpty)
            {
                if (App.Sites.Favorite.Count > 0)
                    displayGroups.Add(App.Sites.Favorite);

                foreach (JPSiteGroup groups in App.Sites.CustomGroups)
                    if (groups.Count > 0)
                        displayGroups.Add(groups);

                if (App.Sites.Default.Count > 0)
                    displayGroups.Add(App.Sites.Default);
            }
            else
            {
                displayGroups.Add(App.Sites.Favorite);
                displayGroups.AddRange(App.Sites.CustomGroups);
                displayGroups.Add(App.Sites.Default);
            }

            sites.ItemsSource = displayGroups;
            sites.Items.Refresh();
        }

        /// <summary>
        /// Открывает группу сайтов
        /// </summary>
        private void btnOpenClick(object sender, RoutedEventArgs e)
        {
            if (sites.SelectedIndex != -1)
            {
                JPSiteGroup group = sites.SelectedItem as JPSiteGroup;

                App.mainWindow.frame.Navigate(new list(App, group));
            }
        }

        /// <summary>
        /// Если выделили другую группу
        /// </summary>
        private void sitesSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (sites.SelectedIndex != -1)
            {
                JPSiteGroup group = sites.SelectedItem as JPSiteGroup;

                // If the selection is cleared, the outer check is skipped and the buttons keep
                // their last state.
                if (group.IsComon)
                {
                    btnDelete.IsEnabled = false;
                    btnEdit.IsEnabled = false;
                }
                else
                {
                    btnDelete.IsEnabled = true;
                    btnEdit.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Открывает форму создания группы
        /// </summary>
        private void tbAddClick(object sender, MouseButtonEventArgs e)
        {
            App.mainWindow.frame.Navigate(new groupAdd(App));
        }

        /// <summary>
        /// Открывает форму редактирования группы сайтов
        /// </summary>
        private void btnEditClick(object sender, RoutedEventArgs e)
        {
            if (sites.SelectedIndex != -1)
            {
                JPSiteGroup site = sites.SelectedItem as JPSiteGroup;

                App.mainWindow.frame.Navigate(new groupAdd(App, site));
            }
        }

        /// <summary>
        /// Удаляем выбраную группу
        /// </summary>
        private void btnDeleteClick(object sender, RoutedEventArgs e)
        {
            if (sites.SelectedIndex != -1)
            {
                JPSiteGroup group = sites.SelectedItem as JPSiteGroup;

                // The display list and CustomGroups are changed separately because they are
                // different lists.
                displayGroups.Remove(group);
                sites.Items.Refresh();
                App.Sites.CustomGroups.Remove(group);
                App.Sites.Save(App.PathSites);

                App.NeedUpdateDrive = true;
            }
        }

        /// <summary>
        /// Экспорт сайтов из групп favorite и default
        /// </summary>
        private void btnImportClick(object sender, RoutedEventArgs e)
        {
            // The whole text is built in memory. Each site gets a header block, its fixed fields,
            // any custom fields as "key - value" lines, and a closing rule.
            String fileString = "Sites DB\n";
            
            foreach (Site site in App.Sites.Favorite.Sites)
            {
                fileString += "================================================\n";
                fileString += String.Format("Site - {0}\n", site.Name);
                fileString += "================================================\n";

                fileString += String.Format("Name - {0}\n", site.Name);
                fileString += String.Format("Address - {0}\n", site.Address);
                fileString += String.Format("Login - {0}\n", site.Login);
                fileString += String.Format("Password - {0}\n", site.Password);
                fileString += String.Format("Mail - {0}\n", site.Mail);
                if (site.CustomFields != null)
                    foreach (var pair in site.CustomFields)
                        fileString += String.Format("{0} - {1}\n", pair.Key, pair.Value);

                fileString += "___________________________________________________________________________________\n";
            }

            // Default uses the same layout as Favorite; custom groups are not written out.
            foreach (Site site in App.Sites.Default.Sites)
            {
                fileString += "================================================\n";
                fileString += String.Format("Site - {0}\n", site.Name);
                fileString += "================================================\n";

                fileString += String.Format("Name - {0}\n", site.Name);
                fileString += String.Format("Address - {0}\n", site.Address);
                fileString += String.Format("Login - {0}\n", site.Login);
                fileString += String.Format("Password - {0}\n", site.Password);
                fileString += String.Format("Mail - {0}\n", site.Mail);
                if (site.CustomFields != null)
                    foreach (var pair in site.CustomFields)
                        fileString += String.Format("{0} - {1}\n", pair.Key, pair.Value);

                fileString += "___________________________________________________________________________________\n";
            }

            // The file holds every password as plain text, so it is written only where the user
            // chooses, not left in the working directory.
            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = "Text (*.txt)|*.txt";
            saveFileDialog.FileName = "imported.txt";
            // Cancelling the dialog returns before any file is touched; File.CreateText replaces
            // an existing file of that name.
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            using (StreamWriter streamWriter = File.CreateText(saveFileDialog.FileName))
            {
                // WriteLine adds one more newline after the final rule.
                streamWriter.WriteLine(fileString);
                streamWriter.Close();
            }
        }

        /// <summary>
        /// Очищает группу
        /// </summary>
        private void btnClearClick(object sender, RoutedEventArgs e)
        {
            if (sites.SelectedIndex != -1)
            {
                JPSiteGroup group = sites.SelectedItem as JPSiteGroup;

                // This handler does not check IsComon, so any selected group can be emptied. The
                // group itself stays in the list and in the store.
                group.Sites.Clear();
                sites.Items.Refresh();

                App.Sites.Save(App.PathSites);
                App.Icon.UpdateMenu();
                App.NeedUpdateDrive = true;
            }
        }
    }
}
