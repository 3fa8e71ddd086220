/*
 * Serializable import result holding three integer counters for created, updated and deleted
 * items, each zero until set.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Infrastructure 
{
    [DataContract]
    public class ImportReport
    {
        [DataMember]
        public int Created { get; set; }
        [DataMember]
        public int Updated { get; set; }
        [DataMember]
        public int Deleted { get; set; }
    }
}
