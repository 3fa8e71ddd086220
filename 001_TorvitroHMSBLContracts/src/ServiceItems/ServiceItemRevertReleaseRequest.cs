/*
 * Request to undo earlier service item releases, given by the ids of their release facts.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.ServiceItems
{
    [DataContract]
    public class ServiceItemRevertReleaseRequest
    {
        [DataMember]
        public long[] ReleaseFactIds { get; set; }
    }
}
