/*
 * Code-behind that loads the XAML and sets the injected view model as DataContext. Sort hint "001"
 * places it after HelpView's "000" when both are in one region.
 */
using System.Windows.Controls;
using Prism.Regions;

namespace Torvitro.HMS.Desktop.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for CreateTicketView.xaml
    /// </summary>
    [ViewSortHint("001")]
    public partial class CreateTicketView : UserControl
    {
        public CreateTicketView(CreateTicketViewModel context)
        {
            InitializeComponent();
            DataContext = context;
        }
    }
}
