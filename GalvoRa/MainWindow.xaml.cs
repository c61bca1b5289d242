using GalvoRa.assets.core;
using GalvoRa.assets.pages;
using System.ComponentModel;
using System.Windows;

namespace GalvoRa
{
    /// <summary>
    /// The one window: a frame for the pages, the busy mark and the button of the info page.
    /// </summary>
    public partial class MainWindow : Window
    {
        public JPApplication App { get; private set; }

        public MainWindow()
        {
            InitializeComponent();
            App = new JPApplication(this);
            frame.Navigate(new home(App));
        }

        private void btnInfoClick(object sender, RoutedEventArgs e)
        {
            frame.Navigate(new info(App));
        }

        /// <summary>
        /// The window is never closed: JPExit hides it to the tray or ends the program.
        /// </summary>
        private void windowClosing(object sender, CancelEventArgs e)
        {
            e.Cancel = true;
            App.JPExit();
        }
    }
}
