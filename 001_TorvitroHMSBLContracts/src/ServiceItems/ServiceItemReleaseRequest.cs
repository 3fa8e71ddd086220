/*
 * Data contract for a release request: an optional service date, the point of sale, the key card
 * id and the array of items to release.
 */
using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.ServiceItems
{
    [DataContract]
    public class ServiceItemReleaseRequest
    {
        [DataMember]
        public DateTime? ServiceDate { get; set; }
        [DataMember]
        public long PointOfSaleId { get; set; }
        [DataMember]
        public string KeyCardId { get; set; }
        [DataMember]
        public ServiceItemReleaseRequestItem[] Items { get; set; }
    }
}
