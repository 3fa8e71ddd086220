/*
 * Code-behind for the invoices list view; its constructor only loads the XAML-defined content
 * through InitializeComponent.
 */
using Quirco.Common.Prism.Navigation.Controls;
using Torvitro.HMS.Desktop.Infrastructure.Security;

namespace Torvitro.HMS.Desktop.ClientsModule
{
    /// <summary>
    /// Interaction logic for InvoicesListView.xaml
    /// </summary>
    public partial class InvoicesListView : ActivatableUserControl
    {
        public InvoicesListView()
        {
            InitializeComponent();
        }
    }
}
