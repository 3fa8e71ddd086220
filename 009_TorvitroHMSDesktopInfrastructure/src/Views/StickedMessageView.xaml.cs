/*
 * Shows the message configured under the StickedMessage setting. The constructor sets that string
 * as the view's data context, or null when the setting is absent.
 */
using System.Windows.Controls;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Prism.Navigation.Controls;
using Prism.Regions;
using Quirco.Common.Infrastructure.Configuration;

namespace Torvitro.HMS.Desktop.Infrastructure.Views
{
	[ViewSortHint("001")]
    public partial class StickedMessageView : UserControl
	{
		public StickedMessageView()
		{
			InitializeComponent();
			DataContext = ConfigurationManager.Get<string>("StickedMessage", null);
		}
	}
}
