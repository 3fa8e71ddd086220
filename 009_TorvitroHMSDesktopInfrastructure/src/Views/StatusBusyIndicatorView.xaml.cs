/*
 * Code-behind for a busy indicator whose sort hint "900" places it after views with lower hints
 * such as "001" and "002". It loads the XAML and uses the given IAsyncOperationsInfo as data
 * context.
 */
using System.Diagnostics.CodeAnalysis;
using Torvitro.HMS.Desktop.Infrastructure.Security;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Shared;
using Prism.Regions;
using Quirco.Common.Prism.Navigation.Controls;
using Quirco.Common.Mvvm.Operations;
using Telerik.Windows.Controls;


namespace Torvitro.HMS.Desktop.Infrastructure.Views
{
    [ExcludeFromCodeCoverage]
    [ViewSortHint("900")]
    public partial class StatusBusyIndicatorView
    {
        public StatusBusyIndicatorView(IAsyncOperationsInfo viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
