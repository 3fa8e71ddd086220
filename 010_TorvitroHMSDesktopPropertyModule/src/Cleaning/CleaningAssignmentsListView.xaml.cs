/*
 * Code-behind for the cleaning assignments list view; its constructor only builds the XAML-defined
 * content by calling InitializeComponent.
 */
using DevExpress.Xpf.Grid;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using System.Windows;
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
	public partial class CleaningAssignmentsListView
	{
		public CleaningAssignmentsListView()
		{
			InitializeComponent();
		}
	}
}
