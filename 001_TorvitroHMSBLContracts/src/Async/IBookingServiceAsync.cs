/*
 * Task-returning counterparts of the booking operations: reservation lookups by id, generic
 * number, CRS id, GUID or quota, and calls that create, clone, change, move, split and join
 * bookings. Others allocate rooms, price stays, exchange guest-profile data, edit quota items, run
 * bulk operations, build printable forms and sync vouchers. Each Action and ReplyAction uses the
 * IBookingService name with the Async suffix dropped, so the messages are addressed as operations
 * of the base contract. Many calls take a BookingModel and return one; arguments are serialized by
 * value, so any state the service changes reaches the caller only through the returned model.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Requests;
using Torvitro.HMS.BL.Contracts.Booking.Shared;
using Torvitro.HMS.BL.Contracts.Quotas;
using Torvitro.HMS.BL.Contracts.Rates;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Async
{
    [ServiceContract]
    public interface IBookingServiceAsync : IBookingService
    {
        /// <summary>
        /// Takes no arguments, so the list of property ids can depend only on state held on the
        /// service side.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/GetPropertiesAllowedForBooking", ReplyAction = "http://hotel-services.example/IBookingService/GetPropertiesAllowedForBookingResponse")]
        Task<List<long>> GetPropertiesAllowedForBookingAsync();

        /// <summary>
        /// Takes the same BookingFilter as GetFullReservationsAsync under a different action. This
        /// one returns a flat List of ReservationDto, the other a ReservationsListDto.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/GetReservations", ReplyAction = "http://hotel-services.example/IBookingService/GetReservationsResponse")]
        Task<List<ReservationDto>> GetReservationsAsync(BookingFilter filter);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/GetFullReservations", ReplyAction = "http://hotel-services.example/IBookingService/GetFullReservationsResponse")]
        Task<ReservationsListDto> GetFullReservationsAsync(BookingFilter filter);

        /// <summary>
        /// Four lookups return a BookingModel by different keys: a numeric id here, then a generic
        /// number string, a CRS id string and a Guid. Each needs its own operation name because WCF
        /// does not allow overloaded operations within one contract.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/GetReservation", ReplyAction = "http://hotel-services.example/IBookingService/GetReservationResponse")]
        Task<BookingModel>  GetReservationAsync(long reservationId);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/GetReservationByGenericNo", ReplyAction = "http://hotel-services.example/IBookingService/GetReservationByGenericNoResponse")]
        Task<BookingModel>  GetReservationByGenericNoAsync(string genericNo);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/GetReservationByCrsId", ReplyAction = "http://hotel-services.example/IBookingService/GetReservationByCrsIdResponse")]
        Task<BookingModel>  GetReservationByCrsIdAsync(string crsId);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/GetReservationByGuid", ReplyAction = "http://hotel-services.example/IBookingService/GetReservationByGuidResponse")]
        Task<BookingModel> GetReservationByGuidAsync(Guid guid);

        /// <summary>
        /// Keyed by quota id and returns ReservationDto items, the same type as
        /// GetReservationsAsync, not full BookingModel objects.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/GetReservationsByQuota", ReplyAction = "http://hotel-services.example/IBookingService/GetReservationsByQuotaResponse")]
        Task<List<ReservationDto>> GetReservationsByQuotaAsync(long quotaId);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/GetReservationGuestById", ReplyAction = "http://hotel-services.example/IBookingService/GetReservationGuestByIdResponse")]
        Task<ReservationGuest>      GetReservationGuestByIdAsync(long id);

        /// <summary>
        /// CreateNewBookingAsync takes a request object, while CreateOrUpdateAsync further down
        /// takes a full BookingModel; the two are separate actions.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/CreateNewBooking", ReplyAction = "http://hotel-services.example/IBookingService/CreateNewBookingResponse")]
        Task<BookingModel> CreateNewBookingAsync(CreateBookingRequest request);

        /// <summary>
        /// Sends the Reservation entity itself as a serialized copy, so the result of the clone
        /// reaches the caller only through the returned BookingModel.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/CloneReservation", ReplyAction = "http://hotel-services.example/IBookingService/CloneReservationResponse")]
        Task<BookingModel> CloneReservationAsync(Reservation reservation, NotificationContainer container);

        /// <summary>
        /// Takes a BookingModel and a StayChargeUnit value directly, unlike the stay-info and move
        /// calls that follow, which wrap their input in request objects.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/ChangeStayChargeUnit", ReplyAction = "http://hotel-services.example/IBookingService/ChangeStayChargeUnitResponse")]
        Task<BookingModel> ChangeStayChargeUnitAsync(BookingModel booking, StayChargeUnit newStayChargeUnit);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/ChangeStayInfo", ReplyAction = "http://hotel-services.example/IBookingService/ChangeStayInfoResponse")]
        Task<BookingModel> ChangeStayInfoAsync(ChangeStayInfoRequest request, NotificationContainer container);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/MoveBooking", ReplyAction = "http://hotel-services.example/IBookingService/MoveBookingResponse")]
        Task<BookingModel> MoveBookingAsync(MoveBookingRequest request, NotificationContainer container);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/CreateOrUpdate", ReplyAction = "http://hotel-services.example/IBookingService/CreateOrUpdateResponse")]
        Task<BookingModel> CreateOrUpdateAsync(BookingModel bookingRequest, NotificationContainer notificationContainer);

        /// <summary>
        /// ChangeStatusAsync returns one BookingModel, while the bulk form under the next action
        /// returns a List of ReservationDto.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/ChangeStatus", ReplyAction = "http://hotel-services.example/IBookingService/ChangeStatusResponse")]
        Task<BookingModel> ChangeStatusAsync(ChangeStatusRequest request);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/ChangeStatusBulk", ReplyAction = "http://hotel-services.example/IBookingService/ChangeStatusBulkResponse")]
        Task<List<ReservationDto>> ChangeStatusBulkAsync(ChangeStatusBulkRequest request);

        /// <summary>
        /// The list returned here has the same type that SaveAllocationsAsync accepts, together
        /// with a NotificationContainer.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/AllocateRooms", ReplyAction = "http://hotel-services.example/IBookingService/AllocateRoomsResponse")]
        Task<List<ReservationDto>> AllocateRoomsAsync(List<ReservationDto> reservations, AllocationRoomFilter filter);

        /// <summary>
        /// Returns a plain Task: a completed await means the reply arrived without a fault, and no
        /// data comes back.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/SaveAllocations", ReplyAction = "http://hotel-services.example/IBookingService/SaveAllocationsResponse")]
        Task SaveAllocationsAsync(List<ReservationDto> reservations, NotificationContainer container);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/UpdateStayAndPackagePrices", ReplyAction = "http://hotel-services.example/IBookingService/UpdateStayAndPackagePricesResponse")]
        Task<BookingModel> UpdateStayAndPackagePricesAsync(BookingModel model, StayInfoUpdateRequest updateRequest);

        /// <summary>
        /// The three guest-profile calls each take a BookingModel plus the ReservationGuest
        /// concerned and return a BookingModel. For PutGuestProfileIntoGuestDataAsync, the
        /// BookingModel is wrapped with a GuestProfile in a ServiceRequest.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/PutGuestDataIntoGuestProfile", ReplyAction = "http://hotel-services.example/IBookingService/PutGuestDataIntoGuestProfileResponse")]
        Task<BookingModel> PutGuestDataIntoGuestProfileAsync(BookingModel model, ReservationGuest resGuest, GuestProfileSaveRequest request);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/PutGuestProfileIntoGuestData", ReplyAction = "http://hotel-services.example/IBookingService/PutGuestProfileIntoGuestDataResponse")]
        Task<BookingModel> PutGuestProfileIntoGuestDataAsync(ServiceRequest<BookingModel, GuestProfile> model, ReservationGuest reservationGuest, NotificationContainer notifications);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/UnbindGuestProfileFromGuest", ReplyAction = "http://hotel-services.example/IBookingService/UnbindGuestProfileFromGuestResponse")]
        Task<BookingModel> UnbindGuestProfileFromGuestAsync(BookingModel model, ReservationGuest reservationGuest, NotificationContainer notifications);

        /// <summary>
        /// GetPricingAsync returns only a StayPricingModel for a RatesRequest, whereas
        /// SetStayPriceAsync returns the whole BookingModel.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/GetPricing", ReplyAction = "http://hotel-services.example/IBookingService/GetPricingResponse")]
        Task<StayPricingModel> GetPricingAsync(RatesRequest request);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/SetStayPrice", ReplyAction = "http://hotel-services.example/IBookingService/SetStayPriceResponse")]
        Task<BookingModel> SetStayPriceAsync(ChangeStayPriceRequest request);

        /// <summary>
        /// From here on, the booking operations take the generic
        /// NotificationContainer&lt;BookingModel&gt; instead of the non-generic one used above. As
        /// a by-value parameter, its contents travel only to the service.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/ExecuteSharedBookingRequest", ReplyAction = "http://hotel-services.example/IBookingService/ExecuteSharedBookingRequestResponse")]
        Task<BookingModel> ExecuteSharedBookingRequestAsync(SharedBookingRequest request, NotificationContainer<BookingModel> container);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/SplitBooking", ReplyAction = "http://hotel-services.example/IBookingService/SplitBookingResponse")]
        Task<BookingModel> SplitBookingAsync(SplitBookingRequest request, NotificationContainer<BookingModel> container);

        /// <summary>
        /// JoinBookingAsync and JoinToSharedBookingAsync take identical parameter types, so only
        /// the action URI tells the service which operation to run. Swapping their Action values
        /// would route each request to the other operation.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/JoinBooking", ReplyAction = "http://hotel-services.example/IBookingService/JoinBookingResponse")]
        Task<BookingModel> JoinBookingAsync(JoinBookingRequest request, NotificationContainer<BookingModel> container);

        /// <summary>
        /// Присъединява на резервация към съществуваща shared booking.
        /// </summary>
        /// <param name="request">Заявка за присъединяване</param>
        /// <param name="container">Нотификации</param>
        /// <returns> Новата резервация</returns>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/JoinToSharedBooking", ReplyAction = "http://hotel-services.example/IBookingService/JoinToSharedBookingResponse")]
        Task<BookingModel> JoinToSharedBookingAsync(JoinBookingRequest request, NotificationContainer<BookingModel> container);



        /// <summary>
        /// The quota item calls return the Quota in the reply. The single add and update send the
        /// Quota with a BookingStayInfo, plus the QuotaItem for the update, while the plural add
        /// and the delete each take one request object.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/QuotaAddItem", ReplyAction = "http://hotel-services.example/IBookingService/QuotaAddItemResponse")]
        Task<Quota> QuotaAddItemAsync(Quota quota, BookingStayInfo itemInfo);
        
        [OperationContract(Action = "http://hotel-services.example/IBookingService/QuotaAddItems", ReplyAction = "http://hotel-services.example/IBookingService/QuotaAddItemsResponse")]
        Task<Quota> QuotaAddItemsAsync(QuotaAddItemsRequest request);
        
        [OperationContract(Action = "http://hotel-services.example/IBookingService/QuotaUpdateItem", ReplyAction = "http://hotel-services.example/IBookingService/QuotaUpdateItemResponse")]
        Task<Quota> QuotaUpdateItemAsync(Quota quota, QuotaItem item, BookingStayInfo itemInfo);

        [OperationContract(Action = "http://hotel-services.example/IBookingService/QuotaDeleteItem", ReplyAction = "http://hotel-services.example/IBookingService/QuotaDeleteItemResponse")]
        Task<Quota> QuotaDeleteItemAsync(QuotaItemsDeleteRequest request);

        /// <summary>
        /// Request and reply are dedicated BulkOperationRequest and BulkOperationResponse types
        /// rather than booking models.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/PerformBulkOperation", ReplyAction = "http://hotel-services.example/IBookingService/PerformBulkOperationResponse")]
        Task<BulkOperationResponse> PerformBulkOperationAsync(BulkOperationRequest request);

        /// <summary>
        /// The form comes back as one byte array in the reply body, so the whole document is
        /// buffered in a single message, and the binding's maximum received message size caps how
        /// large a form can be returned.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/BuildPrintableForm", ReplyAction = "http://hotel-services.example/IBookingService/BuildPrintableFormResponse")]
        Task<byte[]> BuildPrintableFormAsync(long bookingId, long printableFormId);

        /// <summary>
        /// Takes a SyncVouchersRequest and returns the resulting BookingModel.
        /// </summary>
        [OperationContract(Action = "http://hotel-services.example/IBookingService/SyncVouchers", ReplyAction = "http://hotel-services.example/IBookingService/SyncVouchersResponse")]
        Task<BookingModel> SyncVouchersAsync(SyncVouchersRequest request);
    }
}
