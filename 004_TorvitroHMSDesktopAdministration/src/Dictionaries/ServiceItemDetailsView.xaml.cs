/*
 * Code-behind for a card view whose content is defined in its XAML and loaded by
 * InitializeComponent.
 */
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
	/// <summary>
	/// Interaction logic for ServiceItemDetailsView.xaml
	/// </summary>
	public partial class ServiceItemDetailsView : CardUserControl
	{
		public ServiceItemDetailsView()
		{
			InitializeComponent();
		}
	}
}
