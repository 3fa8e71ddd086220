using DevExpress.Xpf.Grid;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.PropertyModule.RoomManagement.HousekeepingDashboard;
using Torvitro.HMS.Entities.Enums;
using System.Windows;
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
	public partial class CleaningAssignmentsListView
	{
		/// <summary>
		/// View hosting the cleanings grid with its location column.
		/// </summary>
		public CleaningAssignmentsListView()
		{
			InitializeComponent();
		}
	}
}
