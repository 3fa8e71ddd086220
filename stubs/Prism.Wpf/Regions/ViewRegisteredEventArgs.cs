// Stand-in for Prism 6 (Prism.Wpf): tells which region a view was registered for and how to make it.
using System;

namespace Prism.Regions
{
    public class ViewRegisteredEventArgs : EventArgs
    {
        public ViewRegisteredEventArgs(string regionName, Func<object> getViewDelegate)
        {
            RegionName = regionName;
            GetView = getViewDelegate;
        }

        public string RegionName { get; }

        public Func<object> GetView { get; }
    }
}
