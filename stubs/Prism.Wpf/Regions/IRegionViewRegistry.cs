// Stand-in for Prism 6 (Prism.Wpf): the views registered for regions by name, added to each such
// region when it is created and to the existing ones when registered later.
using System;
using System.Collections.Generic;

namespace Prism.Regions
{
    public interface IRegionViewRegistry
    {
        event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        IEnumerable<object> GetContents(string regionName);

        void RegisterViewWithRegion(string regionName, Type viewType);

        void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }
}
