using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.Common.Accounting.Search
{
    /// <summary>
    /// Folio search box of the main window; shows a <see cref="SmartSearchViewModel"/>.
    /// </summary>
    public partial class SmartSearch : UserControl
    {
        public SmartSearch(SmartSearchViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
