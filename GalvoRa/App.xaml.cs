using System.Linq;
using System.Windows;

namespace GalvoRa
{
    /// <summary>
    /// The start: builds the main window with its JPApplication; --silent leaves only the tray icon.
    /// </summary>
    public partial class App : Application
    {
        private void AppStartup(object sender, StartupEventArgs e)
        {
            MainWindow window = new MainWindow();
            if (!e.Args.Contains("--silent")) window.App.JPShow();
        }
    }
}
