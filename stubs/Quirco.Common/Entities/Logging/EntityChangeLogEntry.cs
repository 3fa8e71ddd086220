// Stand-in for the Quirco framework (Quirco.Common): the stored form of a change log entry.
using System.Runtime.Serialization;

namespace Quirco.Common.Entities.Logging
{
    [DataContract]
    public class EntityChangeLogEntry : BaseEntityChangeLogEntry
    {
    }
}
