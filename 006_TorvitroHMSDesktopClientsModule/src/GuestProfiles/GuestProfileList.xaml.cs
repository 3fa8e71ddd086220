/*
 * Code-behind for the guest profile list view; its constructor only loads the XAML-defined content
 * through InitializeComponent.
 */
using System.Windows.Controls;
using Quirco.Common.Prism.Navigation.Base;
using DevExpress.Xpf.Grid;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles;
using Torvitro.HMS.Desktop.Common.Booking.GuestInfo;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
	/// <summary>
	/// Interaction logic for GuestProfileListView.xaml
	/// </summary>
	public partial class GuestProfileListView 
	{
		public GuestProfileListView()
		{
			InitializeComponent();
		}
	}
}
