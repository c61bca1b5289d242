/*
 * Page that creates a new custom site group or edits an existing one, depending on which
 * constructor built it. On load it maps the pack URI of each bundled group icon to a loaded bitmap
 * and binds that dictionary to the icon list. Each list item is therefore a key/value pair whose
 * Key is the URI later stored as the group's path. In edit mode the name box and icon selection
 * are filled from the group; otherwise the first icon is preselected. Saving writes App.Sites to
 * disk, returns to the group list and sets App.NeedUpdateDrive.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using GalvoRa.assets.core;

namespace GalvoRa.assets.pages
{
    /// <summary>
    /// Логика взаимодействия для groupAdd.xaml
    /// </summary>
    public partial class groupAdd : Page
    {
        private JPApplication App;
        /// <summary>
        /// Bare icon file names, with no folder or extension; filled by InitIcons when the page
        /// loads, not in the constructor.
        /// </summary>
        private String[] iconsPath;
        /// <summary>
        /// Keyed by the full pack URI, which doubles as the stored group path, so edit mode finds
        /// the group's icon by comparing these keys.
        /// </summary>
        private Dictionary<String, BitmapImage> dicIcon;
        /// <summary>
        /// Set only by the editing constructor; it decides both how the page starts up and whether
        /// saving changes Group or adds a new group.
        /// </summary>
        private bool edit;
        private JPSiteGroup Group;

        /// <summary>
        /// Добавление
        /// </summary>
        public groupAdd(JPApplication App)
        {
            this.App = App;

            InitializeComponent();
        }

        /// <summary>
        /// Редактирование
        /// </summary>
        public groupAdd(JPApplication App, JPSiteGroup Group)
        {
            this.App   = App;
            this.Group = Group;

            InitializeComponent();

            edit = true;
            // The heading can only be changed after InitializeComponent, because tbGroup is
            // created there.
            tbGroup.Text = "Edit group";
        }

        /// <summary>
        /// Инициализация иконок
        /// </summary>
        private void InitIcons()
        {
            // Each name must match a png under groupIcons; a repeated name would make
            // Dictionary.Add throw in pageLoaded.
            iconsPath = new String[] {
                "bottle",       "building98",       "business133",      "business60",
                "call37",       "clover10",         "code13",           "commerce",
                "compass46",    "diamond36",        "die2",             "dresses9",
                "email5",       "favorite21",       "fire43",           "gear39",
                "gears3",       "globe41",          "halloween1",       "hand-1",
                "hand10",       "home168",          "horseshoes",       "iris",
                "link23",       "love82",           "magnifier56",      "money133",
                "nightime",     "note60",           "play87",           "recognition6",
                "savings1",     "settings48",       "shield121",        "shirt16",
                "smiling35",    "socialnetwork94",  "sportive5",        "star174",
                "star40",       "statue6",          "telephone13",      "telephone5",
                "ukraine",      "user168",          "web58",            "windows13",
                "windows8",     "winner20"
            };
        }

        /// <summary>
        /// Если редактирование
        /// </summary>
        private void Edit()
        {
            tbName.Text = Group.Name;

            int ix = 0;
            // Items are KeyValuePair<String, BitmapImage> entries from the bound dictionary, read
            // through dynamic. Keys are unique, so at most one matches; if none equals Group.path,
            // SelectedIndex is left as it was.
            foreach (dynamic obj in icons.Items)
            {
                if (obj.Key == Group.path)
                    icons.SelectedIndex = ix;

                ix++;
            }
        }

        /// <summary>
        /// При загрузке
        /// </summary>
        private void pageLoaded(object sender, RoutedEventArgs e)
        {
            InitIcons();

            dicIcon = new Dictionary<String, BitmapImage>();
            foreach (String icon in iconsPath)
            {
                // For example "gear39" becomes the pack URI ending in groupIcons/gear39.png.
                String uri = String.Format(@"pack://application:,,,/GalvoRa;component/assets/picture/groupIcons/{0}.png", icon);
                dicIcon.Add(uri, new BitmapImage(new Uri(uri, UriKind.RelativeOrAbsolute)));
            }

            // Must come before Edit, which walks icons.Items to find the group's icon.
            icons.ItemsSource = dicIcon;

            if (edit) Edit();
            else icons.SelectedIndex = 0;
        }

        /// <summary>
        /// Отмена
        /// </summary>
        private void btnCancelClick(object sender, RoutedEventArgs e)
        {
            App.mainWindow.frame.Navigate(new listGroup(App));
        }

        /// <summary>
        /// Создаём/сохраняем группу
        /// </summary>
        private void btnCreateClick(object sender, RoutedEventArgs e)
        {
            if (edit)
            {
                if (! String.IsNullOrWhiteSpace(tbName.Text))
                {
                    Group.Name = tbName.Text;
                    // SelectedItem is a dictionary pair; Key is the pack URI that gets stored as
                    // the icon path. With nothing selected the stored path stays.
                    dynamic item = icons.SelectedItem;
                    if (item != null) Group.path = item.Key;

                    // The whole site store is rewritten to App.PathSites before returning to the
                    // group list.
                    App.Sites.Save(App.PathSites);
                    App.mainWindow.frame.Navigate(new listGroup(App));
                    App.NeedUpdateDrive = true;
                }
            }
            else
            {
                // Empty or whitespace-only names are ignored and the page stays open; an accepted
                // name is kept untrimmed.
                if (! String.IsNullOrWhiteSpace(tbName.Text))
                {
                    dynamic item = icons.SelectedItem;
                    JPSiteGroup group = new JPSiteGroup(tbName.Text, item.Key);

                    App.Sites.CustomGroups.Add(group);
                    App.Sites.Save(App.PathSites);
                    App.mainWindow.frame.Navigate(new listGroup(App));
                    App.NeedUpdateDrive = true;
                }
            }
        }
    }
}
