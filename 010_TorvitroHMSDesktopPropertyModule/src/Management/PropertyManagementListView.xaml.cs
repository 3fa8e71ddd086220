using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.PropertyModule.Management
{
    /// <summary>
    /// Section view of the manager calendar; everything comes from
    /// PropertyManagementCalendarListViewModel.
    /// </summary>
    public partial class PropertyManagementListView : ActivatableUserControl
    {
        public PropertyManagementListView()
        {
            InitializeComponent();
        }
    }
}
