/*
 * A page that lists stored backups and lets the user delete one or all, restore one over the sites
 * file, or save a copy elsewhere. The list is bound straight to the BackupFiles dictionary, so
 * each row is a key-value pair whose Value is the backup's file path, read through dynamic.
 * Because Backups.Load swaps in a new dictionary, each handler that changes the folder rebinds
 * ItemsSource and rewrites the count in the title.
 */
using Microsoft.Win32;
using MeldeVex.EConfig;
using System;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace GalvoRa.assets.pages
{
    /// <summary>
    /// Логика взаимодействия для restore.xaml
    /// </summary>
    public partial class restore : Page
    {
        /// <summary>
        /// Приложение
        /// </summary>
        private GalvoRa.assets.core.JPApplication App;
        #region [=== INIT ===]
        public restore(GalvoRa.assets.core.JPApplication app)
        {
            App = app;
            InitializeComponent();
            list.ItemsSource = App.backups.BackupFiles;
            Loc();
        }
        /// <summary>
        /// Локаизация
        /// </summary>
        #endregion

        private void Loc()
        {
            // restore.tbTitle is a format string whose {0} receives the number of backups.
            tbTitle.Text = string.Format(App.language.GetNote("restore.tbTitle"), App.backups.BackupFiles.Count);
            btnDeleteAll.Content = App.language.GetNote("restore.btnDeleteAll");
            btnDelete.Content = App.language.GetNote("restore.btnDelete");
            btnCancel.Content = App.language.GetNote("restore.btnCancel");
            btnRestore.Content = App.language.GetNote("restore.btnRestore");
            btnImport.Content = App.language.GetNote("restore.btnImport");
        }

        private void btnCancelClick(object sender, RoutedEventArgs e)
        {
            App.mainWindow.frame.Navigate(new listGroup(App));
        }

        private void btnDeleteClick(object sender, RoutedEventArgs e)
        {
            if (list.SelectedIndex != -1)
            {
                dynamic dc = list.SelectedItem;
                File.Delete(dc.Value);
                // ItemsSource is cleared before reloading and set to the new dictionary
                // afterwards, since Load replaces the instance the list was bound to.
                list.ItemsSource = null;
                App.backups.Load();
                list.ItemsSource = App.backups.BackupFiles;
                tbTitle.Text = string.Format(App.language.GetNote("restore.tbTitle"), App.backups.BackupFiles.Count);
            }
        }

        private void btnRestoreClick(object sender, RoutedEventArgs e)
        {
            if (list.SelectedIndex != -1)
            {
                dynamic dc = list.SelectedItem;
                // The sites file is replaced only when the backup opens as a site list; a missing,
                // locked or broken backup leaves it as it is.
                if (!App.IsValidSitesFile(dc.Value))
                {
                    new GalvoRa.assets.window.ErrorDialog("Error in the backup", "This backup can not be read!").ShowDialog();
                    return;
                }
                // The current sites file is removed and the backup copied to its path. ReloadSites
                // then reads the restored data before the site list page is shown.
                if (File.Exists(App.PathSites))
                {
                    File.Delete(App.PathSites);
                }
               
                File.Copy(dc.Value, App.PathSites, true);
                App.ReloadSites();
                App.mainWindow.frame.Navigate(new listGroup(App));
            }
        }

        private void btnDeleteAllClick(object sender, RoutedEventArgs e)
        {
            list.ItemsSource = null;
            // DeleteAll removes every file under the backups folder, so the title count drops to
            // zero.
            App.backups.DeleteAll();
            list.ItemsSource =App.backups.BackupFiles;
            tbTitle.Text = string.Format(App.language.GetNote("restore.tbTitle"), App.backups.BackupFiles.Count);
        }

        private void btnImportClick(object sender, RoutedEventArgs e)
        {
            if (list.SelectedIndex != -1)
            {
                dynamic dc = list.SelectedItem;
                System.Windows.Forms.SaveFileDialog saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
                
                saveFileDialog1.Filter = "Site BD (*.site)|*.site";
                saveFileDialog1.InitialDirectory = "c:\\";
                saveFileDialog1.FilterIndex = 2;
                saveFileDialog1.RestoreDirectory = true;
                // The dialog's result is not checked; a cancelled dialog leaves FileName empty,
                // and then nothing is copied.
                saveFileDialog1.ShowDialog();
                if(!string.IsNullOrWhiteSpace(saveFileDialog1.FileName))
                {
                    File.Copy(dc.Value, saveFileDialog1.FileName, true);
                    // After the selected backup is written to the chosen file, Create also takes a
                    // new backup of the current sites file.
                    App.backups.Create();
                  

                }

            }
        }
    }
}
