/*
 * Code-behind for the log list view; it only loads its XAML in the activatable control.
 */
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.AdministrationModule.Support
{
    /// <summary>
    /// Interaction logic for LogListView.xaml
    /// </summary>
    public partial class LogListView : ActivatableUserControl
    {
        public LogListView()
        {
            InitializeComponent();
        }
    }
}
