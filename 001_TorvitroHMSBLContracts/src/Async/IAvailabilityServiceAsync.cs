/*
 * Declares Task-returning versions of the availability operations, each bound by explicit Action
 * and ReplyAction to the IAvailabilityService message names rather than names built from
 * IAvailabilityServiceAsync. Three calls return an AvailabilityModel built from a room-type, room
 * or service request, and one returns occupation records for a property, date range and room ids.
 * The update calls take the shared bookings, repair request, quota or group booking concerned plus
 * a NotificationContainer, and the release call takes a quota and one date. The
 * NotificationContainer parameters are plain by-value arguments, so changes the service makes to
 * them are not sent back in the reply.
 */
using System;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Availability;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Confirmations;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace Torvitro.HMS.BL.Contracts.Async
{
    [ServiceContract]
    public interface IAvailabilityServiceAsync : IAvailabilityService
    {
        /// <summary>
        /// The three AvailabilityModel calls differ only by request type and action URI; WCF
        /// operation names must be unique within a contract, so they cannot be overloads of one
        /// name.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IAvailabilityService/GetAvailabilityForRoomTypes", ReplyAction = "http://hotel-services.example/IAvailabilityService/GetAvailabilityForRoomTypesResponse")]
        Task<AvailabilityModel> GetAvailabilityForRoomTypesAsync(AvailabilityForRoomTypeRequest request);
        
        [OperationContract(Action = "http://hotel-services.example/IAvailabilityService/GetAvailabilityForRooms", ReplyAction = "http://hotel-services.example/IAvailabilityService/GetAvailabilityForRoomsResponse")]
        Task<AvailabilityModel> GetAvailabilityForRoomsAsync(AvailabilityForRoomsRequest request);

        [OperationContract(Action = "http://hotel-services.example/IAvailabilityService/GetAvailabilityForServices", ReplyAction = "http://hotel-services.example/IAvailabilityService/GetAvailabilityForServicesResponse")]
        Task<AvailabilityModel> GetAvailabilityForServicesAsync(ServiceAvailabilityRequest request);

        /// <summary>
        /// Unlike the three calls above, the arguments travel as separate message parts rather than
        /// one request object, and the reply is a List of OccupationItemDto.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IAvailabilityService/GetOccupationRecordsOnDateRange", ReplyAction = "http://hotel-services.example/IAvailabilityService/GetOccupationRecordsOnDateRangeResponse")]
        Task<List<OccupationItemDto>> GetOccupationRecordsOnDateRangeAsync(long propertyId, DateRange dateRange, long[] roomIds, bool includeInactive);

        // OccupationItem methods
        [OperationContract(Action = "http://hotel-services.example/IAvailabilityService/UpdateOccupationItemsForSharedBooking", ReplyAction = "http://hotel-services.example/IAvailabilityService/UpdateOccupationItemsForSharedBookingResponse")]
        Task<AvailabilityUpdateResult> UpdateOccupationItemsForSharedBookingAsync(IEnumerable<SharedBooking> sharedBookings, NotificationContainer notificationContainer, bool allowOverbooking);

        /// <summary>
        /// Returns a plain Task, so the only outcome the caller sees is completion or a fault.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IAvailabilityService/UpdateOccupationItemForRepairRequest", ReplyAction = "http://hotel-services.example/IAvailabilityService/UpdateOccupationItemForRepairRequestResponse")]
        Task UpdateOccupationItemForRepairRequestAsync(RepairRequest request, NotificationContainer notificationContainer);

        /// <summary>
        /// allowOverbooking and releaseExtenderBlocks are separate bool message parts with no
        /// default value, so the caller must set both on every call.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IAvailabilityService/UpdateOccupationItemsForQuota", ReplyAction = "http://hotel-services.example/IAvailabilityService/UpdateOccupationItemsForQuotaResponse")]
        Task UpdateOccupationItemsForQuotaAsync(Quota quota, NotificationContainer notificationContainer, bool allowOverbooking, bool releaseExtenderBlocks);

        [OperationContract(Action = "http://hotel-services.example/IAvailabilityService/UpdateOccupationItemsForGroupBooking", ReplyAction = "http://hotel-services.example/IAvailabilityService/UpdateOccupationItemsForGroupBookingResponse")]
        Task UpdateOccupationItemsForGroupBookingAsync(GroupBooking groupBooking, NotificationContainer notificationContainer);

        /// <summary>
        /// The single DateTime is serialized with its time of day and Kind. The int in the reply is
        /// whatever the service returns for that quota and date.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IAvailabilityService/ReleaseOccupationItemsForQuota", ReplyAction = "http://hotel-services.example/IAvailabilityService/ReleaseOccupationItemsForQuotaResponse")]
        Task<int> ReleaseOccupationItemsForQuotaAsync(Quota quota, DateTime forDate);
    }
}
