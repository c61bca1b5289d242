/*
 * Edits one stored site entry on a page shown in the main window's frame. When the page loads,
 * pageLoaded turns the entry into key/value rows: the five standard fields first, flagged
 * IsReadOnly, then its custom fields. It also fills the group list with the default, favorite and
 * custom groups and selects the entry's current group. On Done, btnDoneClick reads the rows back
 * into a brand-new Site, checks the name and custom keys, swaps the result into the chosen group
 * in place of the old entry, saves all sites and opens the detail page. Cancel returns to the
 * group's list without saving.
 */
using System;
using System.Linq;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows;
using System.Windows.Media.Animation;
using System.Windows.Controls;
using GalvoRa.assets.core;
using Microsoft.CSharp.RuntimeBinder;
using System.Collections.Generic;
using GalvoRa.assets.window;
using System.Collections.ObjectModel;
using GalvoRa.Properties;

namespace GalvoRa.assets.pages
{
    /// <summary>
    /// Логика взаимодействия для edit.xaml
    /// </summary>
    public partial class edit : Page
    {
        private JPApplication App;
        Site site;
        /// <summary>
        /// The group that holds the entry when the page opens. NewGroup is set only on a successful
        /// save, from the group list.
        /// </summary>
        JPSiteGroup group;
        JPSiteGroup NewGroup;

        /// <summary>
        /// Only stores the arguments; the rows and the group list are built later, in pageLoaded.
        /// </summary>
        public edit(JPApplication App, JPSiteGroup group, Site site)
        {
            this.App = App;
            this.site = site;
            this.group = group;
            InitializeComponent();
        }

        private void btnCancelClick(object sender, RoutedEventArgs e)
        {
            App.mainWindow.frame.Navigate(new list(App, group));
        }

        private void btnDoneClick(object sender, RoutedEventArgs e)
        {
            // Builds a new Site rather than changing the existing one, so a validation error that
            // returns early leaves the stored entry untouched.
            Site s = new Site();
            s.CustomFields= new Dictionary<string, string>();
            // Rows are read dynamically, so each item must expose Key, Value and IsReadOnly.
            foreach (dynamic field in fiel.Items)
            {
                if ((string) field.Key == "Name")
                {
                    // Only the read-only Name row supplies the entry's name. An added editable row
                    // keyed "Name" falls through to the custom-field branch instead.
                    if (field.IsReadOnly == true)
                    {
                        if (string.IsNullOrWhiteSpace(field.Value))
                        {
                            new ErrorDialog("Error in the name", "Name can not be empty!").ShowDialog();
                            return;
                        }
                        // The name must be free in the group the entry goes to. Keeping the current
                        // name in the same group is allowed, because this entry holds it there.
                        JPSiteGroup target = (JPSiteGroup)groups.SelectedItem;
                        if ((field.Value == site.Name && target == group) || target.IsFree((string)field.Value)) s.Name = (string)field.Value;
                        else
                        {
                            new ErrorDialog("Error in the name", "This name is occupied!").ShowDialog();
                            return;
                        }
                        continue;
                    }
                }
                // These four keys are matched on the key alone, whatever the row's IsReadOnly
                // flag.
                if ((string)field.Key == "Address")
                {
                    s.Address = (string)field.Value;
                }
                else if ((string)field.Key == "Login")
                {
                    s.Login = (string)field.Value;
                }
                else if ((string)field.Key == "Password")
                {
                    s.Password = (string)field.Value;
                }
                else if ((string)field.Key == "Mail")
                {
                    s.Mail = (string)field.Value;
                }
                else
                {
                    // Rows with a blank key or a blank value are dropped without a message, so
                    // clearing a custom value removes that field on save.
                    if (!string.IsNullOrWhiteSpace((string)field.Key) && !string.IsNullOrWhiteSpace((string)field.Value))
                    {
                        var name = (string) field.Key;
                        // For example, a key "K" that Config.Default.ServiceName contains is
                        // stored as "K_". The duplicate check below uses the renamed key.
                        if (Config.Default.ServiceName.Contains(name))
                        {
                            name += "_";
                        }
                        // A duplicate custom key stops the whole save with a message. The
                        // original entry stays in its group, unchanged.
                        if (s.CustomFields.ContainsKey(name))
                        {
                            new ErrorDialog("Error in the fields", "The field " + name + " is there twice!").ShowDialog();
                            return;
                        }
                        s.CustomFields.Add(name, (string) field.Value);
                    }
                }
            }
            NewGroup = (JPSiteGroup)groups.SelectedItem;
            // The old entry is removed before the new one is added. If Remove returns false,
            // nothing is added or saved and the page stays open.
            if (group.Remove(site))
            {
                NewGroup.Add(s);

                App.Sites.Save(App.PathSites);
                App.Icon.UpdateMenu();
                App.mainWindow.frame.Navigate(new detail(App, NewGroup, s));

                // Set after the save and navigation, as a flag for other code in App.
                App.NeedUpdateDrive = true;
            }
        }
        private ObservableCollection<FieldForEdit> EditFields { get; set; }
        /// <summary>
        /// Relies on EditFields created in pageLoaded. The new row is editable and empty, so it is
        /// dropped on save unless both key and value are filled.
        /// </summary>
        private void btnAddFieldClick(object sender, RoutedEventArgs e)
        {
            EditFields.Add(new FieldForEdit
            {
                Key = "",
                Value = "",
                IsReadOnly = false,
            });
        }

        private void btnGenPassClic(object sender, RoutedEventArgs e)
        {
            // Opens the generator as a modal dialog. Nothing here copies its result into the
            // Password row.
            new PasGenerate(App).ShowDialog();
        }

        private void pageLoaded(object sender, RoutedEventArgs e)
        {
            tbName.Text = site.Name;
            // A new collection on every load replaces any rows from an earlier visit, rebuilding
            // them from the stored entry.
            EditFields = new ObservableCollection<FieldForEdit>();
            EditFields.Add(new FieldForEdit
            {
                Key = "Name",
                Value = site.Name,
                IsReadOnly = true,
            });
            EditFields.Add(new FieldForEdit
            {
                Key = "Address",
                Value = site.Address,
                IsReadOnly = true,
            });
            EditFields.Add(new FieldForEdit
            {
                Key = "Login",
                Value = site.Login,
                IsReadOnly = true,
            });
            EditFields.Add(new FieldForEdit
            {
                Key = "Password",
                Value = site.Password,
                IsReadOnly = true,
            });
            EditFields.Add(new FieldForEdit
            {
                Key = "Mail",
                Value = site.Mail,
                IsReadOnly = true,
            });
            if (site.CustomFields != null)
            {
                foreach (var item in site.CustomFields)
                {
                    EditFields.Add(new FieldForEdit
                    {
                        Key = item.Key,
                        Value = item.Value,
                        IsReadOnly = false,
                    });
                }
            }
            fiel.ItemsSource = EditFields;

            // Loaded runs again when the frame comes back to this page, so the list starts empty.
            groups.Items.Clear();
            groups.Items.Add(App.Sites.Default);
            groups.Items.Add(App.Sites.Favorite);
            foreach (var group in App.Sites.CustomGroups)
            {
                groups.Items.Add(group);
            }
            // Items are matched by their ToString text against the entry's group name. With no
            // break, the last match wins. Here `group` is the field again, because the loop
            // variable's scope ended with the foreach.
            for (int i = 0; i < groups.Items.Count; i++)
            {
                if (group.Name == groups.Items[i].ToString())
                {
                    groups.SelectedIndex = i;
                }
            }
        }
    }
}
