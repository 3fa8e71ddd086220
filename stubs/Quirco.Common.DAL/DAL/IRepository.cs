// Stand-in for the Quirco framework (Quirco.Common.DAL): a repository over one entity type.
using System.Collections.Generic;

namespace Quirco.Common.DAL
{
    public interface IRepository<T> where T : class
    {
        T Get(long id);

        IEnumerable<T> GetAll();

        /// <summary>Merges the detached entity into the unit of work and stores it; returns the tracked entity.</summary>
        T Save(T entity);

        IEnumerable<T> Save(IEnumerable<T> entities);

        void Delete(T entity);
    }
}
