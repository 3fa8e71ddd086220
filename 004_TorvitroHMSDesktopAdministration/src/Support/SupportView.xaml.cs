/*
 * Code-behind for the support screen, which takes its view model by constructor and binds it as
 * DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Support
{
    /// <summary>
    /// Interaction logic for SupportView.xaml
    /// </summary>
    public partial class SupportView : UserControl
    {
        public SupportView(SupportViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
