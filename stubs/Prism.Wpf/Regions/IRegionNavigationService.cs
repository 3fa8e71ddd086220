// Stand-in for Prism 6 (Prism.Wpf): navigates the views of one region.
using System;

namespace Prism.Regions
{
    public interface IRegionNavigationService
    {
        IRegion Region { get; set; }

        /// <summary>
        /// Raised once the active views have agreed and were told they are left and the target view
        /// is found or built, before it is added and activated.
        /// </summary>
        event EventHandler<RegionNavigationEventArgs> Navigating;

        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback);
    }
}
