using System.Windows.Controls;
using DevExpress.Data.WcfLinq.Helpers;
using Torvitro.HMS.Desktop.Infrastructure.Navigation;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.PropertyModule.Screens;
using Torvitro.HMS.Entities;
using Quirco.Common.Prism.Events;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Controls;
using QNav = Quirco.Common.Prism.Navigation.Navigation;

namespace Torvitro.HMS.Desktop.PropertyModule.RepairRequests
{

    public partial class RepairRequestListView
    {

        /// <summary>
        /// Code-behind only loads the XAML; the list view has no logic of its own.
        /// </summary>
        public RepairRequestListView()
        {
            InitializeComponent();
        }


    }
}
