/*
 * Code-behind for a user control whose grid shows, in each int-tagged column, the text of the
 * matrix row's cell at that tag's index.
 */
using System.Windows;
using System.Windows.Controls;
using DevExpress.Xpf.Grid;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
	/// <summary>
	/// Логика взаимодействия для RateVariantDetailsView.xaml
	/// </summary>
	public partial class RateVariantDetailsView : UserControl
	{
		public RateVariantDetailsView()
		{
			InitializeComponent();
		}

		private void Rates_OnCustomColumnDisplayText(object sender, CustomColumnDisplayTextEventArgs e)
		{
			// Untagged columns keep the grid's own display text.
			if (e.Column.Tag == null)
			{
				return;
			}

			var index = (int) e.Column.Tag;
			var row = e.Row as RateVariantMatrixRowViewModel;
			if (row != null)
			{
				// An index past the row's cells, such as 3 with three cells, shows a fixed
				// placeholder instead of throwing.
				e.DisplayText = index < row.Cells.Count ? row.Cells[index].CellValueText : "Нет ячейки";
			}
		}
	}
}
