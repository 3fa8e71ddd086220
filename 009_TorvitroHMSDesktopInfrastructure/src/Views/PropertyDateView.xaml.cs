/*
 * Code-behind that loads the XAML and binds the view to the ClientContext it receives, so the
 * markup reads its values straight from the client context.
 */
using System.Windows.Controls;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;
using Prism.Regions;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.Infrastructure.Views
{
	[ViewSortHint("002")]
	public partial class PropertyDateView : UserControl
	{
		public PropertyDateView(ClientContext context)
		{
			InitializeComponent();
			DataContext = context;
		}
	}
}
