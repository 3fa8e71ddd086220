/*
 * Code-behind for the audit status view; its data context is the AuditStatusViewModel received
 * through the constructor.
 */
using System.Windows.Controls;
using Prism.Regions;

namespace Torvitro.HMS.Desktop.Infrastructure.Views
{
	[ViewSortHint("001")]
	public partial class AuditStatusView : UserControl
	{
        public AuditStatusView(AuditStatusViewModel viewModel)
        {
	        InitializeComponent();
			this.DataContext = viewModel;
        }
    }
}
