// Stand-in for Prism 6 (Prism.Wpf): the navigation request a region's navigation service tells of.
using System;

namespace Prism.Regions
{
    public class RegionNavigationEventArgs : EventArgs
    {
        public RegionNavigationEventArgs(NavigationContext navigationContext)
        {
            NavigationContext = navigationContext;
        }

        public NavigationContext NavigationContext { get; }
    }
}
