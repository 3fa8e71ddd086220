/*
 * Declares the WCF service contract through which clients read, create and change hotel
 * reservations, group quota items, stay prices, guest-profile links, vouchers and printable forms.
 * Every method is a request-reply operation. The parameters and return values are serialized, so
 * the service works on copies and callers must carry on with the returned model. The FaultContract
 * attributes list the typed faults each operation may send, which clients catch as FaultException
 * of that detail type. Many change operations take a notification container next to the request
 * and also list NotificationContainer types among their faults.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Requests;
using Torvitro.HMS.BL.Contracts.Booking.Shared;
using Torvitro.HMS.BL.Contracts.Rates;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Exceptions;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts {

    /// <summary>
    /// The two ServiceKnownType entries let the data contract serializer recognize these generic
    /// container types when one arrives where another type is declared, such as a fault detail or a
    /// container parameter. The contract namespace is part of every message, so changing it, or
    /// renaming an operation or its parameters, breaks existing clients.
    /// </summary>
    [FaultContractBehavior]
    [ServiceKnownType(typeof(NotificationContainer<BookingModel>))]
    [ServiceKnownType(typeof(ConfirmedContainer<BookingModel>))]
    [ServiceContract(Namespace = "http://hotel-services.example")]
    public interface IBookingService {

        [OperationContract]
        [LogOperation]
        List<long> GetPropertiesAllowedForBooking();


        /// <summary>
        /// Takes the same BookingFilter as GetFullReservations but returns a plain list of
        /// ReservationDto items instead of the ReservationsListDto wrapper.
        /// </summary>
        [OperationContract]
        [LogOperation]
        List<ReservationDto> GetReservations(BookingFilter filter);


        [OperationContract]
        [LogOperation]
        ReservationsListDto GetFullReservations(BookingFilter filter);


        /// <summary>
        /// This and the next three operations return one BookingModel by different keys: numeric
        /// id, generic number, CRS id and Guid. None declares a fault contract, so a failure
        /// reaches the client only as an untyped fault.
        /// </summary>
        [OperationContract]
        [LogOperation]
        BookingModel GetReservation(long reservationId);


        [OperationContract]
        [LogOperation]
        BookingModel GetReservationByGenericNo(string genericNo);


        [OperationContract]
        [LogOperation]
        BookingModel GetReservationByCrsId(string crsId);


        [OperationContract]
        [LogOperation]
        BookingModel GetReservationByGuid(Guid guid);


        [OperationContract]
        [LogOperation]
        List<ReservationDto> GetReservationsByQuota(long quotaId);


        [OperationContract]
        [LogOperation]
        ReservationGuest GetReservationGuestById(long id);


        /// <summary>
        /// Validation errors in the booking and in its stay info come back as two separate fault
        /// types, so a client that shows them must catch both.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        BookingModel CreateNewBooking(CreateBookingRequest request);


        /// <summary>
        /// Takes the Reservation entity rather than a BookingModel and answers with a BookingModel.
        /// Both the plain and the BookingModel-typed notification containers are declared as
        /// faults.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        BookingModel CloneReservation(Reservation reservation, NotificationContainer container);

        /// <summary>
        /// The whole BookingModel travels with the new StayChargeUnit, and the changed booking
        /// comes back as the return value.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(KnownFault))]
        BookingModel ChangeStayChargeUnit(BookingModel booking, StayChargeUnit newStayChargeUnit);

        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        [FaultContract(typeof(ValidationFault<ChangeStayInfoRequest>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        BookingModel ChangeStayInfo(ChangeStayInfoRequest request, NotificationContainer container);

        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        BookingModel MoveBooking(MoveBookingRequest request, NotificationContainer container);

        /// <summary>
        /// One of six operations that declare ConcurrencyViolation&lt;BookingModel&gt;, together
        /// with ChangeStatus, ExecuteSharedBookingRequest, SplitBooking, JoinBooking and
        /// JoinToSharedBooking. Callers must be ready for it here besides the validation and
        /// notification faults.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(ConcurrencyViolation<BookingModel>))]
        BookingModel CreateOrUpdate(BookingModel bookingRequest, NotificationContainer notificationContainer);

        /// <summary>
        /// Has no container parameter, yet it declares both notification container faults and the
        /// concurrency fault.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(ConcurrencyViolation<BookingModel>))]
        BookingModel ChangeStatus(ChangeStatusRequest request);


        /// <summary>
        /// Answers with the changed reservations as a list. Unlike ChangeStatus, it declares no
        /// concurrency fault.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        List<ReservationDto> ChangeStatusBulk(ChangeStatusBulkRequest request);


        /// <summary>
        /// Returns the same ReservationDto list type that SaveAllocations accepts.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof (KnownFault))]
        List<ReservationDto> AllocateRooms(List<ReservationDto> reservations, AllocationRoomFilter filter);


        /// <summary>
        /// Returns void but is not one-way, so the caller waits for completion and can still
        /// receive the declared faults.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(KnownFault))]
        void SaveAllocations(List<ReservationDto> reservations, NotificationContainer container);


        /// <summary>
        /// The fault detail declared here is the BookingModel itself rather than a ValidationFault
        /// wrapper.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(BookingModel))]
        [FaultContract(typeof(KnownFault))]
        BookingModel UpdateStayAndPackagePrices(BookingModel model, StayInfoUpdateRequest updateRequest);
        

        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(NotificationContainer<GuestProfileSaveRequest>))]
        [FaultContract(typeof(KnownFault))]
        BookingModel PutGuestDataIntoGuestProfile(BookingModel model, ReservationGuest resGuest, GuestProfileSaveRequest request);

        /// <summary>
        /// The booking and the guest profile travel together in one ServiceRequest pair. Unlike
        /// PutGuestDataIntoGuestProfile, no KnownFault is declared here.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        BookingModel PutGuestProfileIntoGuestData(ServiceRequest<BookingModel, GuestProfile> model, ReservationGuest reservationGuest, NotificationContainer notifications);


        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        BookingModel UnbindGuestProfileFromGuest(BookingModel model, ReservationGuest reservationGuest, NotificationContainer notifications);


        /// <summary>
        /// Prices a stay from a RatesRequest without taking a booking, and KnownFault is its only
        /// declared fault.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(KnownFault))]
        StayPricingModel GetPricing(RatesRequest request);


        /// <summary>
        /// Its only declared fault is validation of the request itself.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<ChangeStayPriceRequest>))]
        BookingModel SetStayPrice(ChangeStayPriceRequest request);


        /// <summary>
        /// Takes the BookingModel-typed container, as do SplitBooking, JoinBooking and
        /// JoinToSharedBooking, where the other change operations take the plain
        /// NotificationContainer.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<SharedBookingRequest>))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(ConcurrencyViolation<BookingModel>))]
        BookingModel ExecuteSharedBookingRequest(SharedBookingRequest request, NotificationContainer<BookingModel> container);

        
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        [FaultContract(typeof(ValidationFault<SplitBookingRequest>))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(ConcurrencyViolation<BookingModel>))]
        BookingModel SplitBooking(SplitBookingRequest request, NotificationContainer<BookingModel> container);

        
        /// <summary>
        /// Carries no LogOperation attribute and shares JoinBookingRequest with
        /// JoinToSharedBooking, so the operation chosen, not the request type, decides which join
        /// is done.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(ConcurrencyViolation<BookingModel>))]
        BookingModel JoinBooking(JoinBookingRequest request, NotificationContainer<BookingModel> container);

        
        [OperationContract]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        [FaultContract(typeof(ConcurrencyViolation<BookingModel>))]
        BookingModel JoinToSharedBooking(JoinBookingRequest request, NotificationContainer<BookingModel> container);

        
        /// <summary>
        /// Neither this operation nor the other quota operations carry LogOperation. Only they
        /// declare SecurityException as a fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityException))]
        [FaultContract(typeof(ValidationFault<Quota>))]
        [FaultContract(typeof(ValidationFault<GroupBooking>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        Quota QuotaAddItem(Quota quota, BookingStayInfo itemInfo);

        /// <summary>
        /// Takes a request object where QuotaAddItem takes the quota and one item's stay info as
        /// separate parameters.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityException))]
        [FaultContract(typeof(ValidationFault<Quota>))]
        [FaultContract(typeof(ValidationFault<GroupBooking>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        Quota QuotaAddItems(BL.Contracts.Quotas.QuotaAddItemsRequest request);


        [OperationContract]
        [FaultContract(typeof(SecurityException))]
        [FaultContract(typeof(ValidationFault<Quota>))]
        [FaultContract(typeof(ValidationFault<GroupBooking>))]
        [FaultContract(typeof(ValidationFault<BookingStayInfo>))]
        Quota QuotaUpdateItem(Quota quota, QuotaItem item, BookingStayInfo itemInfo);

        /// <summary>
        /// Unlike the other quota operations, it declares no validation fault for Quota or
        /// BookingStayInfo, only notification containers besides the group-booking validation.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(SecurityException))]
        [FaultContract(typeof(ValidationFault<GroupBooking>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(NotificationContainer<Quota>))]
        Quota QuotaDeleteItem(BL.Contracts.Quotas.QuotaItemsDeleteRequest request);


        /// <summary>
        /// Declares nine fault types, the longest list in this contract. Among them are validation
        /// faults for the request, for the response and for per-item models, so a client handling
        /// it needs a catch for each type it wants to tell apart.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(KnownFault))]
        [FaultContract(typeof(SecurityException))]
        [FaultContract(typeof(ValidationFault<ReservationDto>))]
        [FaultContract(typeof(ValidationFault<BookingModel>))]
        [FaultContract(typeof(ValidationFault<BulkOperationRequest>))]
        [FaultContract(typeof(ValidationFault<BulkOperationResponse>))]
        [FaultContract(typeof(ValidationFault<ChangeStayPriceRequest>))]
        [FaultContract(typeof(NotificationContainer))]
        [FaultContract(typeof(NotificationContainer<BookingModel>))]
        BulkOperationResponse PerformBulkOperation(BulkOperationRequest request);

        /// <summary>
        /// Returns the whole form as one byte array in a single reply, so its size counts against
        /// the binding's message size limit.
        /// </summary>
        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(KnownFault))]
        byte[] BuildPrintableForm(long bookingId, long printableFormId);

        [OperationContract]
        [LogOperation]
        [FaultContract(typeof(KnownFault))]
        BookingModel SyncVouchers(SyncVouchersRequest request);

    }
}
