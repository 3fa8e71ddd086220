/*
 * Code-behind that only loads the XAML and sets the given AsyncOperationsViewModel as data
 * context. Unlike the other busy indicator views, it takes the concrete view model rather than the
 * IAsyncOperationsInfo interface.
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
    public partial class BusyBlockingIndicatorView : UserControl
    {
        public BusyBlockingIndicatorView(AsyncOperationsViewModel asyncOperationsInfo)
        {
            InitializeComponent();
            DataContext = asyncOperationsInfo;
        }
    }
}
