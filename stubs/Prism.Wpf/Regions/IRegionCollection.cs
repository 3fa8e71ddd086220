// Stand-in for Prism 6 (Prism.Wpf): the regions of one region manager, by name.
using System.Collections.Generic;

namespace Prism.Regions
{
    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool Remove(string regionName);

        bool ContainsRegionWithName(string regionName);
    }
}
