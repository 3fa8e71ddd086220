using System.Collections.Generic;
using System.Linq;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Prism.Navigation.Base;

namespace Torvitro.HMS.Desktop.AdministrationModule
{
    /// <summary>
    /// Overview card of a module: the module's sections that are shown on the dashboard.
    /// </summary>
    public class ModuleNavigationOverviewViewModel : ViewModel
    {
        private readonly ModuleViewModel _module;

        public ModuleNavigationOverviewViewModel(ModuleViewModel module)
        {
            _module = module;
        }

        public IEnumerable<NavigationIntent> Sections => _module.Sections.Where(s => s.VisibleInDashboard);
    }
}
