/*
 * Code-behind that builds the field-obligatoriness list view and binds it to the view model passed
 * to its constructor.
 */
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Miscellaneous
{
	/// <summary>
	/// Interaction logic for FieldObligatorinessListView.xaml
	/// </summary>
	public partial class FieldObligatorinessListView : ActivatableUserControl
	{
		public FieldObligatorinessListView(FieldObligatorinessListViewModel viewModel)
		{
			this.InitializeComponent();
			DataContext = viewModel;
		}
	}
}
