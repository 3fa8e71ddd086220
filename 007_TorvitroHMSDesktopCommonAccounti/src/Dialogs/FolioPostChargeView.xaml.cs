/*
 * Code-behind for the post-charge view: it applies the view's theme before the XAML loads, and
 * lets Up and Down keys move the transaction list selection by one item, stopping at both ends.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using DevExpress.Xpf.Core;

namespace Torvitro.HMS.Desktop.Common.Accounting.Dialogs
{
    /// <summary>
    /// Interaction logic for FolioPostChargeView.xaml
    /// </summary>
    [ExcludeFromCodeCoverage]
    public partial class FolioPostChargeView
    {
        public FolioPostChargeView()
        {
            ThemeManager.SetThemeName(this, "MetropolisLight");
            InitializeComponent();
        }

        private void UIElement_OnKeyUp(object sender, KeyEventArgs e)
        {
            // Up at the first item and Down at the last item leave the selection unchanged.
            if (e.Key == Key.Up && lbTransactions.SelectedIndex > 0)
            {
                --lbTransactions.SelectedIndex;
            }
            else if (e.Key == Key.Down && lbTransactions.SelectedIndex < lbTransactions.Items.Count - 1)
            {
                ++lbTransactions.SelectedIndex;
            }
        }
    }
}
