using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Threading;
using Unity;
using Quirco.Common.DAL.Logging;
using Quirco.Common.Entities.Logging;
using Quirco.Common.EF;
using System.Data.Entity.Infrastructure;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Security;

namespace Torvitro.HMS.DAL.EF.Log
{
    /// <summary>
    /// Reads and writes the entity change audit log as EntityChangeLogEntry rows through the unit
    /// of work resolved from Unity.
    /// </summary>
    public class SqlServerRepositoryLogger : IRepositoryLogger
    {
        private readonly IUnityContainer _container;

        public SqlServerRepositoryLogger(IUnityContainer container)
        {
            _container = container;
        }

        /// <summary>
        /// Liefert das Unit-of-Work.
        /// </summary>
        /// <returns>Das Unit-of-Work.</returns>
        private TorvitroContext GetUnitOfWork()
        {
            // Resolved on every call, so which context instance is used depends on the Unity
            // registration. The registered unit of work must be a TorvitroContext, or the cast
            // throws.
            return (TorvitroContext)_container.Resolve<ITorvitroUnitOfWork>();
        }

        /// <summary>
        /// Liefert die mit dem Filter gefilterten Einträge (für Paging).
        /// </summary>
        /// <param name="filter">Der Filter mit dem die Einträge gefiltert werden.</param>
        /// <returns>Die Einträge.</returns>
        public EntityChangeLogEntriesWithTotalCountDto GetEntriesWithTotalCount(LoggingFilter filter)
        {
            // Counts the entries matching all filter criteria of GetEntries, without paging.
            var skip = filter.Skip;
            var take = filter.Take;
            int count;
            try
            {
                filter.Skip = null;
                filter.Take = null;
                count = ((IQueryable<EntityChangeLogEntry>)GetEntries(filter)).Count();
            }
            finally
            {
                filter.Skip = skip;
                filter.Take = take;
            }

            return new EntityChangeLogEntriesWithTotalCountDto(GetEntries(filter).ToList(), count);
        }

        /// <summary>
        /// Liefert die mit den mit dem Filter gefilterten Einträge.
        /// </summary>
        /// <param name="filter">Der Filter mit dem die Einträge gefiltert werden.</param>
        /// <returns>Die Einträge.</returns>
        public IEnumerable<BaseEntityChangeLogEntry> GetEntries(LoggingFilter filter)
        {
            // Sorted oldest first before filtering, so Skip and Take page through the results in
            // chronological order.
            IQueryable<EntityChangeLogEntry> entries = GetUnitOfWork().EntityChangeLogEntries.AsQueryable().OrderBy(ecle => ecle.Date);
            if (filter.SystemId.HasValue)
            {
                // Entries with SystemId 0, which belong to no property, are included for every
                // system.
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
                // DateFrom is inclusive and DateTo exclusive. For example, From day D and To day
                // D+1 covers day D only.
                entries = entries.Where(d => d.Date < filter.DateTo.Value);
            }
            if (!string.IsNullOrEmpty(filter.Author))
            {
                // Author matches by prefix, while the display name above matches any substring.
                entries = entries.Where(d => d.Author.StartsWith(filter.Author));
            }
            if (filter.Skip.HasValue)
            {
                // Skip is applied before Take, so Skip 20 and Take 10 return entries 21 to 30.
                entries = entries.Skip(filter.Skip.Value);
            }
            if (filter.Take.HasValue)
            {
                entries = entries.Take(filter.Take.Value);
            }
            // Returned unexecuted; the query runs only when enumerated.
            return entries;
        }

        /// <summary>
        /// Erstellt und speichert einen Log-Eintrag in der SQL-Server-Datenbank für die übergebene Entity.
        /// </summary>
        /// <typeparam name="T">Der Typ des Entity.</typeparam>
        /// <param name="entity">Das Entity.</param>
        /// <param name="comment">Ein Kommenatr, welcher auch im Eintrag gespeichert wird.</param>
        /// <param name="actionKind">Die Aktion welche mit dem Speichern des Eintrags verbunden ist.</param>
        public void PutEntity<T>(T entity, string comment, ActionKind actionKind = ActionKind.Update) where T : IEntity<long>
        {
            // Without a QuircoPrincipal the identity name is used as author, so
            // Thread.CurrentPrincipal must be set.
            var principal = Thread.CurrentPrincipal as QuircoPrincipal;
            // Date is local server time, and the DateFrom/DateTo filters compare against it
            // unchanged.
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

        /// <summary>
        /// Speichert einen Log-Eintrag.
        /// </summary>
        /// <param name="entityChangeLogEntry">Der Log-Eintrag, welcher gespeichert wird.</param>
        public void SaveEntry(BaseEntityChangeLogEntry entityChangeLogEntry)
        {
            var uow = GetUnitOfWork();
            // Only EntityChangeLogEntry instances can be saved; other subclasses fail the cast.
            uow.EntityChangeLogEntries.Add((EntityChangeLogEntry)entityChangeLogEntry);
            // Saved immediately, so any other pending changes on the same context instance are
            // committed along with the entry.
            uow.SaveChanges();
        }

        /// <summary>
        /// Liefert die letzte protokollierte Version des angegebenen Entity.
        /// </summary>
        /// <typeparam name="T">Der Typ des Entity für welches die letzte protokollierte Version geliefert wird.</typeparam>
        /// <param name="entity">Das Entity für welches die letzte protokollierte Version geliefert wird.</param>
        /// <returns>Das Entity in der letzte protokollierten Version.</returns>
        public T GetPreviousVersion<T>(T entity) where T : IEntity<long>
        {
            // The newest entry is taken as the current state, so the second newest one is
            // returned. The result is default(T) when fewer than two entries exist. Matching uses
            // typeof(T), whereas PutEntity stores the runtime type, so T must be the exact entity
            // type.
            var entry = GetUnitOfWork().EntityChangeLogEntries.AsQueryable()
                .OrderByDescending(d => d.Date)
                .Where(x => x.EntityType == typeof(T).FullName && x.EntityId == entity.Id)
                .Skip(1)
                .FirstOrDefault();
            return entry != null ? entry.GetEntity<T>() : default(T);
        }

        /// <summary>
        /// Liefert die System-Id anhand des PropertySpecific-Interface oder 0.
        /// </summary>
        /// <typeparam name="T">Die Art des Entities, dass das Interface zum Erfassen der SystemId enthält.</typeparam>
        /// <param name="entity">Das Entity, das die SystemId enthält.</param>
        /// <returns>Die SystemId des Entities oder, wenn nicht verfgbar, die "0".</returns>
        protected virtual long GetSystemId<T>(T entity) where T : IEntity
        {
            // A result of 0 means the entity belongs to no property.
            var propertySpecificEntity = entity as IPropertySpecificEntity;
            if (propertySpecificEntity != null)
            {
                return propertySpecificEntity.PropertyId;
            }
            return 0;
        }
    }
}
