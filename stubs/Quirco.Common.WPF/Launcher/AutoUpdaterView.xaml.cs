// Stand-in for the Quirco launcher: start screen; the update check runs once it is shown.
using System;
using System.Windows.Controls;
using System.Windows.Threading;

namespace Quirco.Common.Launcher
{
    public partial class AutoUpdaterView : UserControl
    {
        public AutoUpdaterView(AutoUpdaterViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
            Loaded += (s, e) => Dispatcher.BeginInvoke(new Action(viewModel.CheckForUpdates), DispatcherPriority.Background);
        }
    }
}
