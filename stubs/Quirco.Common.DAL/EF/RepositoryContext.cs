// Stand-in for the Quirco framework (Quirco.Common.DAL.EF): the Entity Framework context every repository works through.
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Data.Entity;
using System.Linq;
using System.Transactions;
using Quirco.Common.DAL.Behaviors;
using Quirco.Common.Infrastructure.Cache;

namespace Quirco.Common.DAL.EF
{
    public abstract class RepositoryContext : DbContext, IUnitOfWork
    {
        private TransactionScope _transactionScope;
        private bool _saveFailed;

        protected RepositoryContext(string nameOrConnectionString, ICacheStorage cacheStorage, IEnumerable<IRepositoryBehavior> behaviors)
            : base(nameOrConnectionString)
        {
            CacheStorage = cacheStorage;
            Behaviors = behaviors?.ToList() ?? new List<IRepositoryBehavior>();
        }

        protected RepositoryContext(DbConnection existingConnection, ICacheStorage cacheStorage, IEnumerable<IRepositoryBehavior> behaviors)
            : base(existingConnection, false)
        {
            CacheStorage = cacheStorage;
            Behaviors = behaviors?.ToList() ?? new List<IRepositoryBehavior>();
        }

        public event EventHandler OnDispose;

        /// <summary>Cache shared by the repositories of this context; null when none was given.</summary>
        public ICacheStorage CacheStorage { get; }

        public IList<IRepositoryBehavior> Behaviors { get; }

        public void SetAutoDetectChangesEnabled(bool enabled)
        {
            Configuration.AutoDetectChangesEnabled = enabled;
        }

        /// <summary>
        /// Opens a transaction scope that lasts until the context is disposed; it is completed then
        /// unless a save failed in between.
        /// </summary>
        public void StartTransactionScope(TransactionScopeMode transactionMode, TransactionOptions options)
        {
            if (transactionMode == TransactionScopeMode.None || _transactionScope != null)
            {
                return;
            }
            _transactionScope = new TransactionScope(TransactionScopeOption.Required, options);
        }

        public override int SaveChanges()
        {
            if (Behaviors.Count > 0)
            {
                ChangeTracker.DetectChanges();
                foreach (var entry in ChangeTracker.Entries().Where(e => e.State == EntityState.Added || e.State == EntityState.Modified || e.State == EntityState.Deleted).ToList())
                {
                    foreach (var behavior in Behaviors)
                    {
                        behavior.BeforeSave(entry);
                    }
                }
            }
            try
            {
                return base.SaveChanges();
            }
            catch
            {
                _saveFailed = true;
                throw;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && _transactionScope != null)
            {
                if (!_saveFailed)
                {
                    _transactionScope.Complete();
                }
                _transactionScope.Dispose();
                _transactionScope = null;
            }
            base.Dispose(disposing);
            if (disposing)
            {
                OnDispose?.Invoke(this, EventArgs.Empty);
            }
        }
    }
}
