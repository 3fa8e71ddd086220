/*
 * Code-behind that loads the XAML and binds the injected HelpViewModel. Sort hint "000" orders it
 * ahead of views with higher hints, such as "001".
 */
using System.Windows.Controls;
using Prism.Regions;

namespace Torvitro.HMS.Desktop.Infrastructure.Views
{
    /// <summary>
    /// Interaction logic for HelpView.xaml
    /// </summary>
    [ViewSortHint("000")]
    public partial class HelpView : UserControl
    {
        public HelpView(HelpViewModel context)
        {
            InitializeComponent();

            DataContext = context;
        }
    }
}
