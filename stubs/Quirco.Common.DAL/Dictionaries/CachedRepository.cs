// Stand-in for the Quirco framework (Quirco.Common.DAL.EF.Dictionaries): a repository whose full list is cached.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Quirco.Common.DAL.EF.ConflictResolver;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Cache;

namespace Quirco.Common.DAL.EF.Dictionaries
{
    /// <summary>
    /// GetAll serves the list loaded by GetAllInternal from the cache storage. A save that
    /// ShouldInvalidateCache accepts lets the cached list expire after CacheUpdateWaitTime.
    /// </summary>
    public class CachedRepository<T> : ConflictResolvingRepository<T> where T : class, ISimpleDictionaryEntity
    {
        public CachedRepository(IUnitOfWork context, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(context, merger, contextFactory, genericNumberGenerator)
        {
        }

        /// <summary>The context's cache storage; without one every GetAll reads the database.</summary>
        protected virtual ICacheStorage CacheStorage
        {
            get { return Context.CacheStorage; }
        }

        public override IEnumerable<T> GetAll()
        {
            var cached = CacheStorage?.Get<T>();
            if (cached == null)
            {
                cached = GetAllInternal().ToList();
                CacheStorage?.Put(cached);
            }
            return cached;
        }

        public override T Get(long id)
        {
            return Get(id, false);
        }

        public virtual T Get(long id, bool avoidCache)
        {
            return avoidCache ? base.Get(id) : GetAll().FirstOrDefault(e => e.Id == id);
        }

        public virtual bool ShouldInvalidateCache(IEnumerable updatedEntities)
        {
            return true;
        }

        protected virtual IEnumerable<T> GetAllInternal()
        {
            return Data.ToList();
        }

        /// <summary>How long the cached list is still served after a change; by default not at all.</summary>
        protected virtual TimeSpan CacheUpdateWaitTime()
        {
            return TimeSpan.Zero;
        }

        protected override void OnAfterSave(IList<T> entityList, int affectedEntries)
        {
            if (affectedEntries > 0 && ShouldInvalidateCache(entityList))
            {
                CacheStorage?.Expire<T>(CacheUpdateWaitTime());
            }
            base.OnAfterSave(entityList, affectedEntries);
        }
    }
}
