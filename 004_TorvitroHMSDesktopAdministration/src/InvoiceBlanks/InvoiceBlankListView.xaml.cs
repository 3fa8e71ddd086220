/*
 * Code-behind for the invoice blank list view. The constructor only builds the XAML-defined UI and
 * does not set a DataContext here.
 */
using System.Diagnostics.CodeAnalysis;
using Torvitro.HMS.Desktop.Infrastructure;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.InvoiceBlanks
{
	/// <summary>
	/// Interaction logic for InvoiceBlankListView.xaml
	/// </summary>
	[SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling")]
	public partial class InvoiceBlankListView : ActivatableUserControl
	{
		public InvoiceBlankListView()
		{
			InitializeComponent();
		}
	}
}
