/*
 * Central object that loads the site list and creates the language, backups, tray icon and
 * OneDrive parts, then shows, hides or exits the main window. Constructor order matters: Sites
 * must be loaded before the tray icon is built, because its menu lists favorites from Sites. The
 * tray icon must exist before JPShow or JPHide relabel its first menu entry. Hiding the window is
 * also when pending changes are synced to OneDrive.
 */
using GalvoRa.assets.pages;
using GalvoRa.assets.window;
using GalvoRa.Properties;
using System;
using System.IO;
using System.Windows;

namespace GalvoRa.assets.core
{
    public class JPApplication
    {
        public readonly string Version = "5.2";
        public MainWindow mainWindow { get; private set; }
        public JPNotify Icon { get; private set; }
        public bool IsShow { get; private set; }
        public string PathSites { get; private set; }
        public string PathIcon { get; private set; }
        /// <summary>
        /// Write-only from outside; JPHide reads it and clears it only after a completed sync.
        /// </summary>
        public bool NeedUpdateDrive { private get; set; }
        public JPOneDrive Drive { get; private set; }
        public JPSite Sites { get; private set; }
        public JPLanguage language { get; private set; }
        public Backups backups { get; private set; }

        public JPApplication(MainWindow mw)
        {
            PathIcon = Directory.GetCurrentDirectory() + "/icons/";
            PathSites = Directory.GetCurrentDirectory() + "/db.sites";
            mainWindow = mw;
            // Runs after PathIcon is set, since it creates the folder that tray favicons are
            // cached in.
            CreateFolder();
            InitSites();
            language = new JPLanguage(AppDomain.CurrentDomain.BaseDirectory + "language.txt");
            backups = new Backups(this);
            Icon = new JPNotify(this);
            Drive = new JPOneDrive(this);
        }

        public void JPShow()
        {
            if (Config.Default.Lock)
            {
                var ld = new LockDialog(this, Config.Default.Password);
                ld.ShowDialog();
                // Only a true dialog result shows the window; otherwise IsShow keeps its previous
                // value.
                if (!ld.DialogResult.Value) return;
            }
            mainWindow.Show();
            Icon.menuItem.open.Text = "Hide window";
            IsShow = true;
        }

        public async void JPHide()
        {
            mainWindow.Hide();
            Icon.menuItem.open.Text = "Show window";
            IsShow = false;
            if (Config.Default.SyncAfterAction && NeedUpdateDrive && Drive.IsConnected)
            {
                await Drive.Sync(true);
                NeedUpdateDrive = false;
            }
        }

        public void JPExit(bool exit = false)
        {
            // Example: with Tray on and exit false, the app only hides to the tray; exit true,
            // which the tray Exit item passes, ends the process whatever Tray says.
            if (exit || !Config.Default.Tray)
            {
                //maybe tray icon will hang around after close app
                Icon.Icon.Visible = false;
                Environment.Exit(0);
            }
            else JPHide();
        }

        public void ShowProccesAnimation(string title)
        {
            mainWindow.ProccesAnimation.ToolTip = title;
            mainWindow.ProccesAnimation.Visibility = Visibility.Visible;
        }

        public void HideProccesAnimation()
        {
            mainWindow.ProccesAnimation.Visibility = Visibility.Hidden;
        }

        public void InitSites()
        {
            Sites = JPSite.Open(PathSites);
            // These two group names are overwritten on every load, so names stored in the file
            // don't matter for them.
            Sites.Favorite.Name = "Favorite";
            Sites.Default.Name = "Default";
        }

        public void ReloadSites()
        {
            InitSites();
            Icon.UpdateMenu();
        }

        /// <summary>
        /// Any exception while opening the file counts as invalid rather than propagating.
        /// </summary>
        public bool IsValidSitesFile(string path)
        {
            try
            {
                return File.Exists(path) && JPSite.Open(path) != null;
            }
            catch
            {
                return false;
            }
        }

        private void CreateFolder()
        {
            if (!Directory.Exists(PathIcon)) Directory.CreateDirectory(PathIcon);
        }
    }
}
