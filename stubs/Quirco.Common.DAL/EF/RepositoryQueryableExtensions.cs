// Stand-in for the Quirco framework (Quirco.Common.DAL.EF): key lookup on a repository's query.
using System.Data.Entity;
using System.Linq;
using Quirco.Common.EF;

namespace Quirco.Common.DAL.EF
{
    public static class RepositoryQueryableExtensions
    {
        /// <summary>
        /// The entity with this key: from the context's tracked entities first when the query is an
        /// entity set, else from the query; null when there is none.
        /// </summary>
        public static T Find<T>(this IQueryable<T> source, long id) where T : class, IEntity<long>
        {
            var set = source as DbSet<T>;
            return set != null ? set.Find(id) : source.FirstOrDefault(e => e.Id == id);
        }
    }
}
