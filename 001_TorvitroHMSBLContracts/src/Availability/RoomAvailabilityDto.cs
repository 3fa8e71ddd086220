/*
 * Describes one room that matched an availability search. It gives the room id, the booking,
 * repair request or quota that ties to it, and a direct flag. The quota is described by its id and
 * optional group booking and company profile ids.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Availability
{
    /// <summary>
    /// Представляет собой комнату, на которую было найдено соответствие по запрошенным параметрам
    /// </summary>
    [DataContract]
    public class RoomAvailabilityDto
    {
        [DataMember]
        public long RoomId { get; set; }

        [DataMember]
        public long? BookingId { get; set; }

        [DataMember]
        public long? RepairRequestId { get; set; }

        [DataMember]
        public QuotaInfo Quota { get; set; }

        [DataMember]
        public bool IsDirect { get; set; }

        public class QuotaInfo
        {
            public long QuotaId { get; set; }

            public long? GroupBookingId { get; set; }

            public long? CompanyProfileId { get; set; }
        }
    }
}
