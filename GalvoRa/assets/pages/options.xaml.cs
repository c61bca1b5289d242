/*
 * Options page that saves the settings when it unloads, then makes the Windows Startup folder
 * shortcut match the Start setting.
 */
using GalvoRa.assets.core;
using GalvoRa.Properties;
using Microsoft.Win32;
using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace GalvoRa.assets.pages
{
    /// <summary>
    /// Логика взаимодействия для options.xaml
    /// </summary>
    public partial class options : Page
    {
        private JPApplication App;

        public options(JPApplication App)
        {
            this.App = App;
            InitializeComponent();
        }

        private void Boot(bool run)
        {
            string appName = "GalvoRa 5";
            // The shortcut lives in the current user's Startup folder, so Windows launches it at
            // sign-in.
            string shortcut = Environment.GetFolderPath(Environment.SpecialFolder.Startup) + @"\" + appName + ".lnk";
            //Delete exist
            if (File.Exists(shortcut)) File.Delete(shortcut);
            //Create new
            if (run)
            {
                IWshRuntimeLibrary.WshShell wsh = new IWshRuntimeLibrary.WshShell();
                var sc = (IWshRuntimeLibrary.IWshShortcut)wsh.CreateShortcut(shortcut);
                // Launching from startup keeps the current directory, which JPApplication uses to
                // locate db.sites and the icons folder.
                sc.WorkingDirectory = Directory.GetCurrentDirectory();
                sc.Arguments = "--silent";
                sc.Description = appName;
                sc.TargetPath = Assembly.GetEntryAssembly().Location;
                sc.Save();
            }
        }

        private void pageUnloaded(object sender, RoutedEventArgs e)
        {
            Config.Default.Save();
            // Boot deletes any existing shortcut first, so off removes it and on rewrites it with
            // current paths.
            if (Config.Default.Start) Boot(true);
            else Boot(false);
        }
    }
}
