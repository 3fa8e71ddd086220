// Stand-in for the Quirco framework (Quirco.Common.Infrastructure.Linq): runs a query for its side effects.
using System.Collections;

namespace Quirco.Common.Infrastructure.Linq
{
    public static class IterateExtensions
    {
        /// <summary>Enumerates the source once and drops the items, e.g. so a context tracks the rows read.</summary>
        public static void Iterate(this IEnumerable source)
        {
            var enumerator = source.GetEnumerator();
            while (enumerator.MoveNext())
            {
            }
        }
    }
}
