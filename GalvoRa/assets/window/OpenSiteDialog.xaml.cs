/*
 * A window that offers to load a sites file, with its texts localized once on construction.
 * Picking a file checks it with App.IsValidSitesFile. Only a file that passes is copied over
 * App.PathSites, after which the sites are reloaded and the window closes with DialogResult true.
 * The No and close buttons end with false.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using MeldeVex.EConfig;
using GalvoRa.assets.core;
using System.IO;
using Microsoft.Win32;

namespace GalvoRa.assets.window
{
    /// <summary>
    /// Логика взаимодействия для opensitedialog.xaml
    /// </summary>
    public partial class OpenSiteDialog : Window
    {
        private GalvoRa.assets.core.JPApplication App;
        public OpenSiteDialog(GalvoRa.assets.core.JPApplication app)
        {
            InitializeComponent();
            App = app;
            Loc();
        }
        /// <summary>
        /// Лоакализация
        /// </summary>
        #region [=== LocMethod ====]
        private void Loc()
        {
            Title = App.language.GetNote("ofd.Title");
            tbMsg.Text = App.language.GetNote("ofd.Msg");
            btnCloud.Content = App.language.GetNote("ofd.btnCloud");
            btnOpenFileDialog.Content = App.language.GetNote("ofd.btnOpenFileDialog");
            btnNo.Content = App.language.GetNote("ofd.btnNo");
        }
        #endregion
        /// <summary>
        /// Отвечает за функционал title
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        #region [=== TitleMethods ===]
        private void DragWindow(object sender, MouseButtonEventArgs e)
        {
            try
            {
                // DragMove throws when the left mouse button is not down; that case is ignored so
                // a stray click on the title does nothing.
                DragMove();
            }
            catch
            {

            }
        }
        /// <summary>
        /// Закрыть окно
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCloseClick(object sender, RoutedEventArgs e)
        {

            // Setting DialogResult closes a window opened with ShowDialog and becomes its return
            // value; it throws if the window was shown any other way.
            this.DialogResult = false;
            this.Close();

        }
        #endregion
        /// <summary>
        /// "Нет" и передает false в результат дилога
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        
        private void btnNoClick(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            this.Close();
        }
        /// <summary>
        /// Открыть диологовое окно открытия файла
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnOpenFileDialogClick(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            openFileDialog1.InitialDirectory = "c:\\";
            openFileDialog1.Filter = "Site BD (*.sites)|*.sites";
            openFileDialog1.FilterIndex = 2;
            openFileDialog1.RestoreDirectory = true;
            openFileDialog1.Multiselect=false;
            openFileDialog1.ShowDialog();
            // Cancelling the file dialog leaves FileName empty and keeps this window open for
            // another choice.
            if (!string.IsNullOrWhiteSpace(openFileDialog1.FileName))
            {
                if (App.IsValidSitesFile(openFileDialog1.FileName))
                {
                    // The copy overwrites the current sites file, and ReloadSites must follow so
                    // the application works with the new data.
                    File.Copy(openFileDialog1.FileName, App.PathSites, true);
                    App.ReloadSites();
                    this.DialogResult = true;
                }
                // An invalid file also closes the window, but without setting DialogResult to
                // true, so the caller does not see a successful load.
                this.Close();
            }
        }
    }
}
