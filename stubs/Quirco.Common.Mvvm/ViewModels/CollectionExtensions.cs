// Stand-in for the Quirco MVVM framework: adding many items to a bindable collection.
using System.Collections.Generic;
using System.Linq;

namespace Quirco.Common.Mvvm.ViewModels
{
    public static class CollectionExtensions
    {
        public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items.ToList())
                collection.Add(item);
        }
    }
}
