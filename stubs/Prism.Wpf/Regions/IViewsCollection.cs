// Stand-in for Prism 6 (Prism.Wpf): the observable views (or active views) of a region.
using System.Collections.Generic;
using System.Collections.Specialized;

namespace Prism.Regions
{
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }
}
