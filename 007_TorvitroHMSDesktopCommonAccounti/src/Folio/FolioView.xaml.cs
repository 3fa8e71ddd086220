using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio
{
    /// <summary>
    /// Interaction logic for FolioView.xaml
    /// </summary>
    public partial class FolioView : UserControl
    {
        public FolioView()
        {
            // InitializeComponent loads the XAML layout; named elements are null until it runs.
            InitializeComponent();
        }
    }
}
