/*
 * Builds a page for adding a site. On load it fills an editable list of key/value fields with five
 * fixed entries and lists the site groups, and the user may add free fields. btnAddClick turns the
 * items in fiel into a Site: fixed fields go to Site properties and other non-blank pairs go to
 * CustomFields. A failed check shows an ErrorDialog and returns before the group is touched. On
 * success the site joins the selected group, the sites are saved, the icon menu is updated and the
 * frame opens the detail page.
 */
using GalvoRa.assets.core;
using GalvoRa.assets.window;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace GalvoRa.assets.pages
{
    /// <summary>
    /// Interaction logic for newwebsite.xaml
    /// </summary>
    public partial class newwebsite : Page
    {
        private JPApplication App;
        [System.ComponentModel.Bindable(true)]
        public ObservableCollection<FieldForEdit> EditFields { get; set; }

        public newwebsite(JPApplication App)
        {
            this.App = App;
            // The collection is created before InitializeComponent so it already exists when the
            // XAML is loaded.
            EditFields = new ObservableCollection<FieldForEdit>();
            InitializeComponent();
        }

        private void AddDefaultFields()
        {
            // Clearing first makes the Clean button reset to exactly the five fixed entries,
            // dropping any user-added rows.
            EditFields.Clear();
            EditFields.Add(new FieldForEdit() { Key = "Name", Value = "", IsReadOnly = true });
            EditFields.Add(new FieldForEdit() { Key = "Address", Value = "", IsReadOnly = true });
            EditFields.Add(new FieldForEdit() { Key = "Login", Value = "", IsReadOnly = true });
            EditFields.Add(new FieldForEdit() { Key = "Password", Value = "", IsReadOnly = true });
            EditFields.Add(new FieldForEdit() { Key = "Mail", Value = "", IsReadOnly = true });
        }

        private void btnAddClick(object sender, RoutedEventArgs e)
        {
            Site s = new Site()
            {
                CustomFields = new Dictionary<string, string>()
            };
            JPSiteGroup g = groups.SelectedItem as JPSiteGroup;
            foreach (dynamic f in fiel.Items)
            {
                // IsReadOnly marks the fixed Name entry, so a user-added field keyed "Name" skips
                // this check and falls through to the custom-field branch.
                if ((string)f.Key == "Name" && (bool)f.IsReadOnly)
                {
                    if (String.IsNullOrWhiteSpace(f.Value))
                    {
                        new ErrorDialog("Error in the name", "Name can not be empty!").ShowDialog();
                        return;
                    }
                    else if (!g.IsFree(f.Value))
                    {
                        new ErrorDialog("Error in the name", "This name is occupied!").ShowDialog();
                        return;
                    }
                    s.Name = (string)f.Value;
                }
                else if (f.Key == "Address")
                {
                    s.Address = (string)f.Value;
                }
                else if (f.Key == "Login")
                {
                    s.Login = (string)f.Value;
                }
                else if (f.Key == "Password")
                {
                    s.Password = (string)f.Value;
                }
                else if (f.Key == "Mail")
                {
                    s.Mail = (string)f.Value;
                }
                else
                {
                    // Custom pairs with a blank key or value are dropped without any message.
                    if (!String.IsNullOrWhiteSpace(f.Key) && !String.IsNullOrWhiteSpace(f.Value))
                    {
                        string key = f.Key;
                        // A key contained in the configured ServiceName gets an underscore, for
                        // example "Notes" becomes "Notes_". The duplicate check and CustomFields
                        // use this suffixed key.
                        if (Properties.Config.Default.ServiceName.Contains(key))
                            key += "_";
                        // A duplicate custom key (after the suffix) ends the handler without
                        // saving, and says so.
                        if (s.CustomFields.ContainsKey(key))
                        {
                            new ErrorDialog("Error in the fields", "The field " + key + " is there twice!").ShowDialog();
                            return;
                        }
                        s.CustomFields.Add(key, f.Value);
                    }
                }
            }
            // The site is added before Save, so the new site is part of what is written to
            // App.PathSites.
            g.Add(s);
            App.Sites.Save(App.PathSites);
            App.Icon.UpdateMenu();
            App.mainWindow.frame.Navigate(new detail(App, g, s));
        }

        private void btnAddFieldClick(object sender, RoutedEventArgs e)
        {
            // New rows are not read-only, so their key can be edited and btnAddClick treats them
            // as custom fields.
            EditFields.Add(new FieldForEdit() { Key = "", Value = "", IsReadOnly = false });
        }

        private void btnCleanClick(object sender, RoutedEventArgs e)
        {
            AddDefaultFields();
        }

        private void btnGenPassClick(object sender, RoutedEventArgs e)
        {
            new PasGenerate(App).ShowDialog();
        }

        private void pageLoaded(object sender, RoutedEventArgs e)
        {
            // This runs on every load, so the fields and the group list are rebuilt. Index 0
            // selects Default, the first group added.
            AddDefaultFields();
            groups.Items.Clear();
            groups.Items.Add(App.Sites.Default);
            groups.Items.Add(App.Sites.Favorite);
            foreach (JPSiteGroup g in App.Sites.CustomGroups)
            {
                groups.Items.Add(g);
            }
            groups.SelectedIndex = 0;
        }
    }
}
