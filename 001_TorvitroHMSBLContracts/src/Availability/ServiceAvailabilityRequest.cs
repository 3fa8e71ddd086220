using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Availability
{
    [DataContract]
    public class ServiceAvailabilityRequest : AvailabilityRequest
    {
        /// <summary>
        /// This property is a DataMember, so its value is sent over WCF.
        /// </summary>
        [DataMember]
        public long? ServiceId { get; set; }

        public ServiceAvailabilityRequest(long propertyId, DateRange dateRange, long? serviceId = null)
            : base(propertyId, dateRange)
        {
            ServiceId = serviceId;
        }
    }
}
