// Stand-in for Prism 6 (Prism.Wpf): a region, the place in the UI that shows views.
using System;

namespace Prism.Regions
{
    public interface IRegion
    {
        string Name { get; set; }

        IViewsCollection Views { get; }

        IViewsCollection ActiveViews { get; }

        object Context { get; set; }

        IRegionManager RegionManager { get; set; }

        IRegionNavigationService NavigationService { get; set; }

        IRegionManager Add(object view);

        void Remove(object view);

        void Activate(object view);

        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback);
    }
}
