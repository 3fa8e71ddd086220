// Stand-in for Prism 6 (Prism.Wpf): keeps the view factories registered per region name; a view
// registered by type is resolved through the service locator each time a region asks for it.
using System;
using System.Collections.Generic;
using System.Linq;
using CommonServiceLocator;

namespace Prism.Regions
{
    public class RegionViewRegistry : IRegionViewRegistry
    {
        private readonly IServiceLocator _locator;
        private readonly List<KeyValuePair<string, Func<object>>> _registrations = new List<KeyValuePair<string, Func<object>>>();

        public RegionViewRegistry(IServiceLocator locator)
        {
            _locator = locator;
        }

        public event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        public IEnumerable<object> GetContents(string regionName)
        {
            return _registrations.Where(r => r.Key == regionName).Select(r => r.Value()).ToList();
        }

        public void RegisterViewWithRegion(string regionName, Type viewType)
        {
            RegisterViewWithRegion(regionName, () => _locator.GetInstance(viewType));
        }

        public void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            _registrations.Add(new KeyValuePair<string, Func<object>>(regionName, getContentDelegate));
            ContentRegistered?.Invoke(this, new ViewRegisteredEventArgs(regionName, getContentDelegate));
        }
    }
}
