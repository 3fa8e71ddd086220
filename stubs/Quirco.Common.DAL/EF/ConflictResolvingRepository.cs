// Stand-in for the Quirco framework (Quirco.Common.DAL.EF.ConflictResolver): the repository base over one entity set.
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Linq;
using System.Threading.Tasks;
using Quirco.Common.DAL.Merging;
using Quirco.Common.EF;

namespace Quirco.Common.DAL.EF.ConflictResolver
{
    /// <summary>
    /// Reads through the context's set of T and saves detached graphs through the merger. A save
    /// that meets a concurrency conflict takes the stored values as the new originals and is
    /// retried once, so the caller's values win.
    /// </summary>
    public class ConflictResolvingRepository<T> : IRepository<T> where T : class, IEntity<long>
    {
        public ConflictResolvingRepository(IUnitOfWork context, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
        {
            Context = (RepositoryContext)context;
            Merger = merger;
            ContextFactory = contextFactory;
            GenericNumberGenerator = genericNumberGenerator;
        }

        protected RepositoryContext Context { get; }

        protected IEntityMerger Merger { get; }

        protected IDbContextFactory ContextFactory { get; }

        protected IGenericNumberGenerator GenericNumberGenerator { get; }

        /// <summary>The context's set of T.</summary>
        protected IQueryable<T> Data => Context.Set<T>();

        public virtual T Get(long id)
        {
            return Data.FirstOrDefault(e => e.Id == id);
        }

        public virtual Task<T> GetAsync(long id)
        {
            return Data.FirstOrDefaultAsync(e => e.Id == id);
        }

        /// <summary>The stored entity of another type with this key; throws when there is none.</summary>
        protected Task<TEntity> GetOneActiveAsync<TEntity>(long id) where TEntity : class, IEntity<long>
        {
            return Context.Set<TEntity>().SingleAsync(e => e.Id == id);
        }

        public virtual IEnumerable<T> GetAll()
        {
            return Data.ToList();
        }

        public virtual T Save(T entity)
        {
            return Save(new[] { entity }).First();
        }

        public virtual IEnumerable<T> Save(IEnumerable<T> entities)
        {
            var tracked = entities.Select(e => Merger.Merge(Context, e)).ToList();
            int affectedEntries;
            try
            {
                affectedEntries = Context.SaveChanges();
            }
            catch (DbUpdateConcurrencyException conflict)
            {
                foreach (var entry in conflict.Entries)
                {
                    var storeValues = entry.GetDatabaseValues();
                    if (storeValues == null)
                    {
                        throw;
                    }
                    entry.OriginalValues.SetValues(storeValues);
                }
                affectedEntries = Context.SaveChanges();
            }
            OnAfterSave(tracked, affectedEntries);
            return tracked;
        }

        public virtual void Delete(T entity)
        {
            var tracked = Context.Entry(entity).State == EntityState.Detached ? Merger.Merge(Context, entity) : entity;
            Context.Set<T>().Remove(tracked);
            OnAfterSave(new List<T> { tracked }, Context.SaveChanges());
        }

        /// <summary>Called after a save with the saved entities and the number of rows written.</summary>
        protected virtual void OnAfterSave(IList<T> entityList, int affectedEntries)
        {
        }
    }
}
