using GalvoRa.assets.core;
using System.Windows;

namespace GalvoRa.assets.window
{
    /// <summary>
    /// Asks for the password before the window is shown; DialogResult is true only for the right one.
    /// </summary>
    public partial class LockDialog : Window
    {
        private JPApplication App;
        private string password;

        public LockDialog(JPApplication App, string password)
        {
            this.App = App;
            this.password = password;
            InitializeComponent();
            pbPassword.Focus();
        }

        private void btnOkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = pbPassword.Password == password;
        }

        private void btnCancelClick(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
        }
    }
}
