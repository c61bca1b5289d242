/*
 * Start page that only keeps the shared application object and loads its layout; it handles no
 * events itself.
 */
using System.Windows;
using System.Windows.Controls;
using GalvoRa.assets.core;

namespace GalvoRa.assets.pages
{
    /// <summary>
    /// Логика взаимодействия для home.xaml
    /// </summary>
    public partial class home : Page
    {
        private JPApplication App;

        public home(JPApplication App)
        {
            this.App = App;
            InitializeComponent();
        }
    }
}
