/*
 * About page: on load it shows App.Version followed by the word "Final", and clicking either of
 * two text blocks opens a fixed web address.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using GalvoRa.assets.core;

namespace GalvoRa.assets.pages
{
    /// <summary>
    /// Логика взаимодействия для info.xaml
    /// </summary>
    public partial class info : Page
    {
        private JPApplication App;

        public info(JPApplication App)
        {
            this.App = App;
            InitializeComponent();
        }

        /// <summary>
        /// Открывает сайт
        /// </summary>
        private void tbNorvelioPpUaClick(object sender, MouseButtonEventArgs e)
        {
            // Process.Start with a web address hands it to the shell, which opens it in the
            // system's default browser.
            System.Diagnostics.Process.Start("http://author-home.example");
        }

        /// <summary>
        /// Открывает сайт
        /// </summary>
        private void tbJpasswordPpUaClick(object sender, MouseButtonEventArgs e)
        {
            System.Diagnostics.Process.Start("http://app-home.example");
        }

        private void pageLoaded(object sender, RoutedEventArgs e)
        {
            tbVersion.Text = $"{App.Version} Final";
        }
    }
}
