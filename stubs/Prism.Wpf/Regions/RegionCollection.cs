// Stand-in for Prism 6 (Prism.Wpf): the region collection of a RegionManager. Reading a region by
// name first creates the regions declared in XAML that are still waiting for a region manager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Prism.Regions
{
    public class RegionCollection : IRegionCollection
    {
        private readonly IRegionManager _regionManager;
        private readonly List<IRegion> _regions = new List<IRegion>();

        public RegionCollection(IRegionManager regionManager)
        {
            _regionManager = regionManager;
        }

        public IRegion this[string regionName]
        {
            get
            {
                RegionManager.UpdateRegions();
                var region = _regions.FirstOrDefault(r => r.Name == regionName);
                if (region == null)
                    throw new KeyNotFoundException($"The region manager does not contain the {regionName} region.");
                return region;
            }
        }

        public void Add(IRegion region)
        {
            if (region.Name == null)
                throw new InvalidOperationException("The region must have a name to be added to the region manager.");
            if (_regions.Any(r => r.Name == region.Name))
                throw new ArgumentException($"Region with the given name is already registered: {region.Name}");
            _regions.Add(region);
            region.RegionManager = _regionManager;
        }

        /// <summary>
        /// Takes the region out of the manager; it no longer belongs to one.
        /// </summary>
        public bool Remove(string regionName)
        {
            var region = _regions.FirstOrDefault(r => r.Name == regionName);
            if (region == null)
                return false;
            _regions.Remove(region);
            region.RegionManager = null;
            return true;
        }

        public bool ContainsRegionWithName(string regionName)
        {
            RegionManager.UpdateRegions();
            return _regions.Any(r => r.Name == regionName);
        }

        public IEnumerator<IRegion> GetEnumerator()
        {
            RegionManager.UpdateRegions();
            return _regions.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
