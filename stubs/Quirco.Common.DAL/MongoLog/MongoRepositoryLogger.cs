// Stand-in for the Quirco framework (Quirco.Common.DAL.MongoLog): keeps the entity change log in a MongoDB collection.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using MongoDB.Driver;
using Quirco.Common.DAL.Logging;
using Quirco.Common.EF;
using Quirco.Common.Entities.Logging;
using Quirco.Common.Infrastructure.Security;

namespace Quirco.Common.DAL.MongoLog
{
    /// <summary>
    /// Entries go to the "EntityChangeLog" collection of the database the URL names. The filters
    /// and the author rule are those of the SQL Server log.
    /// </summary>
    public class MongoRepositoryLogger : IRepositoryLogger
    {
        private readonly IMongoCollection<EntityChangeLogEntry> _entries;

        public MongoRepositoryLogger(MongoUrl mongoUrl)
        {
            _entries = new MongoClient(mongoUrl).GetDatabase(mongoUrl.DatabaseName).GetCollection<EntityChangeLogEntry>("EntityChangeLog");
        }

        public EntityChangeLogEntriesWithTotalCountDto GetEntriesWithTotalCount(LoggingFilter filter)
        {
            // Counts the entries matching all filter criteria of GetEntries, without paging.
            var skip = filter.Skip;
            var take = filter.Take;
            filter.Skip = null;
            filter.Take = null;
            var count = GetEntries(filter).Count();
            filter.Skip = skip;
            filter.Take = take;
            return new EntityChangeLogEntriesWithTotalCountDto(GetEntries(filter).ToList(), count);
        }

        public IEnumerable<BaseEntityChangeLogEntry> GetEntries(LoggingFilter filter)
        {
            IQueryable<EntityChangeLogEntry> entries = _entries.AsQueryable().OrderBy(e => e.Date);
            if (filter.SystemId.HasValue)
            {
                entries = entries.Where(d => d.SystemId == filter.SystemId || d.SystemId == 0);
            }
            if (!string.IsNullOrEmpty(filter.EntityType))
            {
                entries = entries.Where(d => d.EntityType == filter.EntityType);
            }
            if (filter.EntityTypes != null && filter.EntityTypes.Any())
            {
                entries = entries.Where(d => filter.EntityTypes.Contains(d.EntityType));
            }
            if (filter.EntityId.HasValue)
            {
                entries = entries.Where(d => d.EntityId == filter.EntityId);
            }
            if (!string.IsNullOrEmpty(filter.EntityDisplayName))
            {
                entries = entries.Where(d => d.EntityDisplayName.Contains(filter.EntityDisplayName));
            }
            if (filter.DateFrom.HasValue)
            {
                entries = entries.Where(d => d.Date >= filter.DateFrom.Value);
            }
            if (filter.DateTo.HasValue)
            {
                entries = entries.Where(d => d.Date < filter.DateTo.Value);
            }
            if (!string.IsNullOrEmpty(filter.Author))
            {
                entries = entries.Where(d => d.Author.StartsWith(filter.Author));
            }
            if (filter.Skip.HasValue)
            {
                entries = entries.Skip(filter.Skip.Value);
            }
            if (filter.Take.HasValue)
            {
                entries = entries.Take(filter.Take.Value);
            }
            return entries.ToList();
        }

        public void PutEntity<T>(T entity, string comment, ActionKind actionKind = ActionKind.Update) where T : IEntity<long>
        {
            var principal = Thread.CurrentPrincipal as QuircoPrincipal;
            var entry = new EntityChangeLogEntry
            {
                Comment = comment,
                EntityType = entity.GetType().FullName,
                EntityDisplayName = entity.ToString(),
                Date = DateTime.Now,
                SystemId = GetSystemId(entity),
                EntityId = entity.Id,
                Author = principal == null ? Thread.CurrentPrincipal.Identity.Name : principal.User.GetLastNameAndInitials(),
                Action = actionKind
            };
            entry.SetEntity(entity);
            SaveEntry(entry);
        }

        public void SaveEntry(BaseEntityChangeLogEntry entityChangeLogEntry)
        {
            _entries.InsertOne((EntityChangeLogEntry)entityChangeLogEntry);
        }

        public T GetPreviousVersion<T>(T entity) where T : IEntity<long>
        {
            var entry = _entries.AsQueryable()
                .Where(x => x.EntityType == typeof(T).FullName && x.EntityId == entity.Id)
                .OrderByDescending(d => d.Date)
                .Skip(1)
                .FirstOrDefault();
            return entry != null ? entry.GetEntity<T>() : default(T);
        }

        /// <summary>The system (property) an entry belongs to; 0 when the entity belongs to none.</summary>
        protected virtual long GetSystemId<T>(T entity) where T : IEntity
        {
            return 0;
        }
    }
}
