/*
 * Code-behind that loads the XAML and sets the IAsyncOperationsInfo it receives as data context,
 * so the markup binds directly to whatever implementation the container supplies.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows.Controls;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Prism.Navigation.Controls;
using Quirco.Common.Mvvm.Operations;
using Telerik.Windows.Controls;


namespace Torvitro.HMS.Desktop.Infrastructure.Views
{
    [ExcludeFromCodeCoverage]
    public partial class BusyIndicatorView : UserControl
    {
        public BusyIndicatorView(IAsyncOperationsInfo viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
