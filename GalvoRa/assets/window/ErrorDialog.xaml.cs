using System.Windows;

namespace GalvoRa.assets.window
{
    /// <summary>
    /// Shows a title and a message until OK is pressed.
    /// </summary>
    public partial class ErrorDialog : Window
    {
        public ErrorDialog(string title, string message)
        {
            InitializeComponent();
            Title = title;
            tbMessage.Text = message;
        }

        private void btnOkClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
