/*
 * Defines the availability service contract. It has reads of availability for room types, rooms
 * and services, and of raw occupation records. It also has operations that rebuild occupation
 * items when shared bookings, repair requests, quotas or group bookings change. These take a
 * NotificationContainer and, for some, a flag that allows overbooking.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Availability;
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Availability;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts
{
    [ServiceContract(Namespace = "http://hotel-services.example")]
    [FaultContractBehavior]
    public interface IAvailabilityService
    {
        /// <summary>
        /// The request types here are the concrete ones listed as known types on
        /// AvailabilityRequest.
        /// </summary>
        [OperationContract]
        [LogOperation]
        AvailabilityModel GetAvailabilityForRoomTypes(AvailabilityForRoomTypeRequest request);


        [OperationContract]
        [LogOperation]
        AvailabilityModel GetAvailabilityForRooms(AvailabilityForRoomsRequest request);
        
        [OperationContract]
        [LogOperation]
        AvailabilityModel GetAvailabilityForServices(ServiceAvailabilityRequest request);

        /// <summary>
        /// Returns occupation records for the given rooms over the range; includeInactive decides
        /// whether inactive records are included.
        /// </summary>
        [OperationContract]
        [LogOperation]
        List<OccupationItemDto> GetOccupationRecordsOnDateRange(long propertyId, DateRange dateRange, long[] roomIds, bool includeInactive);
        /// <summary>
        /// Returns the added, updated, deleted and availability-updated counts. Callers can merge
        /// these counts with AvailabilityUpdateResult.Add.
        /// </summary>
        [OperationContract]
        [LogOperation]
        AvailabilityUpdateResult UpdateOccupationItemsForSharedBooking(IEnumerable<SharedBooking> sharedBookings, NotificationContainer notificationContainer, bool allowOverbooking);

        [OperationContract]
        [LogOperation]
        void UpdateOccupationItemForRepairRequest(RepairRequest request, NotificationContainer notificationContainer);

        /// <summary>
        /// releaseExtenderBlocks is passed through to the implementation together with the
        /// overbooking flag.
        /// </summary>
        [OperationContract]
        [LogOperation]
        void UpdateOccupationItemsForQuota(Quota quota, NotificationContainer notificationContainer, bool allowOverbooking, bool releaseExtenderBlocks);

        [OperationContract]
        [LogOperation]
        void UpdateOccupationItemsForGroupBooking(GroupBooking groupBooking, NotificationContainer notificationContainer);

        /// <summary>
        /// This is the only operation in this contract without [LogOperation]. It returns an int
        /// for the given quota and date.
        /// </summary>
        [OperationContract]
        int ReleaseOccupationItemsForQuota(Quota quota, System.DateTime forDate);
    }
}
