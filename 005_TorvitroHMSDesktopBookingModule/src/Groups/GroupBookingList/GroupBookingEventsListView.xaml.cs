/*
 * Code-behind for an activatable user control that only loads its XAML layout.
 */
using System.Windows;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.GroupBookingList
{
	public partial class GroupBookingEventsListView : ActivatableUserControl
	{
		public GroupBookingEventsListView()
		{
			this.InitializeComponent();
		}
	}
}
