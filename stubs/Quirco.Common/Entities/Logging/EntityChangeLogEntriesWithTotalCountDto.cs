// Stand-in for the Quirco framework (Quirco.Common): one page of the change log with the total row count.
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Quirco.Common.Entities.Logging
{
    [DataContract]
    public class EntityChangeLogEntriesWithTotalCountDto
    {
        public EntityChangeLogEntriesWithTotalCountDto()
        {
        }

        public EntityChangeLogEntriesWithTotalCountDto(List<BaseEntityChangeLogEntry> entityChangeLogEntries, int rowCount)
        {
            EntityChangeLogEntries = entityChangeLogEntries;
            RowCount = rowCount;
        }

        [DataMember]
        public List<BaseEntityChangeLogEntry> EntityChangeLogEntries { get; set; }

        [DataMember]
        public int RowCount { get; set; }
    }
}
