// Stand-in for Prism 6 (Prism.Wpf): navigates the views of one region.
using System;

namespace Prism.Regions
{
    public interface IRegionNavigationService
    {
        IRegion Region { get; set; }

        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback);
    }
}
