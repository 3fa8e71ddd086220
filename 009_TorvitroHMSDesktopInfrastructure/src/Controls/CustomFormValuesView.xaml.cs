using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Torvitro.HMS.Desktop.Infrastructure.Controls
{
    /// <summary>
    /// Логика взаимодействия для CustomFormValuesView.xaml
    /// </summary>
    public partial class CustomFormValuesView : UserControl
    {
        public CustomFormValuesView()
        {
            InitializeComponent();
        }

        private void UIElement_OnPreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Only a left press opens a value. PreviewMouseDown still fires on the read-only box.
            if (e.LeftButton == MouseButtonState.Pressed)
            {
                var tb = sender as TextBox;
                // Only text that parses as an absolute http or https URI is opened. Other values are ignored.
                if (tb != null && global::System.Uri.TryCreate(tb.Text, global::System.UriKind.Absolute, out System.Uri uri)
                    && (uri.Scheme == global::System.Uri.UriSchemeHttp || uri.Scheme == global::System.Uri.UriSchemeHttps))
                {
                    // Through the shell, so the system's default handler opens it.
                    Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
                }
            }
        }
    }
}
