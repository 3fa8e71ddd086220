/*
 * Code-behind for the dashboard view. Its constructor only loads the layout defined in the markup;
 * there is no other logic here.
 */
using System.Windows;
using System.Windows.Controls;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.PropertyModule.PropertyDashboard
{
    /// <summary>
    /// Interaction logic for PropertyDashboardView.xaml
    /// </summary>
    public partial class PropertyDashboardView : ActivatableUserControl
    {
        public PropertyDashboardView()
        {
            InitializeComponent();

        }
    }
}
