/*
 * Code-behind that shows the high-level log view model and, whenever the Prism region context
 * changes, passes the new context value to it.
 */
namespace Torvitro.HMS.Desktop.Infrastructure.HiLevelLog
{
    using System.Windows.Controls;

    using Prism.Regions;

    public partial class HiLevelLogView : UserControl
    {
        public HiLevelLogView(HiLevelLogViewModel viewModel)
        {
            InitializeComponent();
            
            DataContext = viewModel;

            // GetObservableContext is fetched again inside the handler so that the view model
            // always gets the current Value at the moment of the change.
            RegionContext.GetObservableContext(this).PropertyChanged += (sender, args) =>
            {
                viewModel.Context = RegionContext.GetObservableContext(this).Value;
            };
        }
    }
}
