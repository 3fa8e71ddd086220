using System.Windows;

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    /// <summary>
    /// Asks for the marking code of a marked good (scanned into the text box).
    /// </summary>
    public partial class ReadQrMarkWindow : Window
    {
        public ReadQrMarkWindow()
        {
            InitializeComponent();
            QrCode.Focus();
        }

        private void OkClick(object sender, RoutedEventArgs e)
        {
            DialogResult = !string.IsNullOrEmpty(QrCode.Text);
        }
    }
}
