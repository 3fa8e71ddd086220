// Stand-in for the Quirco framework (Quirco.Common.DAL.Logging): the change log of stored entities.
using System.Collections.Generic;
using Quirco.Common.EF;
using Quirco.Common.Entities.Logging;

namespace Quirco.Common.DAL.Logging
{
    public interface IRepositoryLogger
    {
        EntityChangeLogEntriesWithTotalCountDto GetEntriesWithTotalCount(LoggingFilter filter);

        IEnumerable<BaseEntityChangeLogEntry> GetEntries(LoggingFilter filter);

        void PutEntity<T>(T entity, string comment, ActionKind actionKind = ActionKind.Update) where T : IEntity<long>;

        void SaveEntry(BaseEntityChangeLogEntry entityChangeLogEntry);

        T GetPreviousVersion<T>(T entity) where T : IEntity<long>;
    }
}
