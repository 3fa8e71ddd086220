/*
 * One item in a service item release: the transaction to release and the decimal count taken from
 * it.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.ServiceItems
{
    [DataContract]
    public class ServiceItemReleaseRequestItem
    {
        [DataMember]
        public long TransactionId { get; set; }

        [DataMember]
        public decimal Count { get; set; }
    }
}
