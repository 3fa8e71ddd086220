/*
 * Code-behind for the cleanings list view; its constructor only builds the XAML-defined content by
 * calling InitializeComponent.
 */
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.ViewModels;
using DevExpress.Xpf.Grid;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
	public partial class CleaningsListView
	{
		public CleaningsListView()
		{
			InitializeComponent();
		}
	}
}
