// Stand-in for the Quirco MVVM framework: adding many items to an observable collection.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Quirco.Common.Mvvm.Collections
{
    public static class ObservableCollectionExtensions
    {
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                collection.Add(item);
        }
    }
}
