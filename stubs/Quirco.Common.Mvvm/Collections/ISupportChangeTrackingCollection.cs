// Stand-in for the Quirco MVVM framework: a collection whose items a change tracker can watch.
using System.Collections;
using System.Collections.Specialized;

namespace Quirco.Common.Mvvm.Collections
{
    public interface ISupportChangeTrackingCollection : IEnumerable, INotifyCollectionChanged
    {
    }
}
