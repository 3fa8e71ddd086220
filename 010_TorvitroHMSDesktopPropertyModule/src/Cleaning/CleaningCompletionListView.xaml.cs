/*
 * Code-behind that only loads the cleaning completion list view's XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning
{
	public partial class CleaningCompletionListView
	{
		public CleaningCompletionListView()
		{
			InitializeComponent();
		}
	}
}
