using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.RevenueManagement
{
    /// <summary>
    /// Section view of revenue management; everything comes from RevenueManagementViewModel.
    /// </summary>
    public partial class RevenueManagementView : ActivatableUserControl
    {
        public RevenueManagementView()
        {
            InitializeComponent();
        }
    }
}
