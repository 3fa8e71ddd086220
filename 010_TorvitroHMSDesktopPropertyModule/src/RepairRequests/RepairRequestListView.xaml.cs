/*
 * Code-behind for the repair request list view; its constructor only loads the XAML-defined layout
 * through InitializeComponent.
 */
using System.Windows.Controls;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Controls;

namespace Torvitro.HMS.Desktop.PropertyModule.RepairRequests
{

    public partial class RepairRequestListView
    {

        public RepairRequestListView()
        {
            InitializeComponent();
        }


    }
}
