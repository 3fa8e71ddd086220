/*
 * XAML user control code-behind whose constructor only loads the markup-defined layout through
 * InitializeComponent and adds no behaviour of its own.
 */
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Bulk
{
    /// <summary>
    /// Interaction logic for BulkPostChargeView.xaml
    /// </summary>
    public partial class BulkPostChargeView : UserControl
    {
        public BulkPostChargeView()
        {
            InitializeComponent();
        }
    }
}
