// Stand-in for the Quirco framework (Quirco.Common.DAL.Merging): brings a detached object graph into a context.
using System.Data.Entity;

namespace Quirco.Common.DAL.Merging
{
    public interface IEntityMerger
    {
        /// <summary>
        /// Merges the detached graph rooted at entity into the context and returns the tracked root.
        /// </summary>
        T Merge<T>(DbContext context, T entity) where T : class;
    }
}
