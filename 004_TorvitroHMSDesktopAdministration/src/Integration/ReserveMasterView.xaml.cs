/*
 * Code-behind for the reserve master view. It builds the XAML-defined UI and uses the view model
 * passed to the constructor as the binding source.
 */
using System.Diagnostics.CodeAnalysis;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Integration
{
	/// <summary>
	/// Interaction logic for ReserveMasterView.xaml
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public partial class ReserveMasterView : ActivatableUserControl
	{
		public ReserveMasterView(ReserveMasterViewModel viewModel)
		{
			InitializeComponent();
			DataContext = viewModel;
		}
	}
}
