// Stand-in for Prism 6 (Prism.Wpf): the navigation request a region's navigation service tells of,
// with the view it navigates to (found or built, not yet added or activated).
using System;

namespace Prism.Regions
{
    public class RegionNavigationEventArgs : EventArgs
    {
        public RegionNavigationEventArgs(NavigationContext navigationContext, object view)
        {
            NavigationContext = navigationContext;
            View = view;
        }

        public NavigationContext NavigationContext { get; }

        public object View { get; }
    }
}
