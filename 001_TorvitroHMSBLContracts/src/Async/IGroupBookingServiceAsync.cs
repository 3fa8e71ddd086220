/*
 * Declares the Task-returning WCF operations for group bookings: loading one by id, generic number
 * or Guid, creating, cloning, merging and saving it, searching, and changing the status of the
 * group and its individual bookings. Each operation sets an Action under the IGroupBookingService
 * name without the Async suffix, so the wire action stays independent of the C# method name. The
 * interface inherits IGroupBookingService, so implementers and proxies carry both sets of members.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.Entities;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Async
{
	/// <summary>
	/// ServiceContract exposes the interface to WCF, and the explicit Action values override the
	/// defaults WCF would derive from the method names.
	/// </summary>
	[ServiceContract]
	public interface IGroupBookingServiceAsync : IGroupBookingService
	{
		#region Async Methods
		/// <summary>
		/// The three Load operations differ only in their key: numeric id, generic number string or
		/// Guid; includeIndividual is sent with each.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IGroupBookingService/LoadBooking", ReplyAction = "http://vendor.example/IGroupBookingService/LoadBookingResponse")]
		Task<GroupBookingModel> LoadBookingAsync(long bookingId, bool includeIndividual);

		[OperationContract(Action = "http://vendor.example/IGroupBookingService/LoadBookingByGenericNo", ReplyAction = "http://vendor.example/IGroupBookingService/LoadBookingByGenericNoResponse")]
		Task<GroupBookingModel> LoadBookingByGenericNoAsync(string genericNo, bool includeIndividual);

		[OperationContract(Action = "http://vendor.example/IGroupBookingService/LoadBookingByGuid", ReplyAction = "http://vendor.example/IGroupBookingService/LoadBookingByGuidResponse")]
		Task<GroupBookingModel> LoadBookingByGuidAsync(Guid guid, bool includeIndividual);

		/// <summary>
		/// Takes and returns a GroupBookingModel; the caller receives a new deserialized instance,
		/// not its own object changed in place.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IGroupBookingService/MergeBooking", ReplyAction = "http://vendor.example/IGroupBookingService/MergeBookingResponse")]
		Task<GroupBookingModel> MergeBookingAsync(GroupBookingModel model);

		[OperationContract(Action = "http://vendor.example/IGroupBookingService/CreateNewBooking", ReplyAction = "http://vendor.example/IGroupBookingService/CreateNewBookingResponse")]
		Task<GroupBookingModel> CreateNewBookingAsync(long propertyId);

		/// <summary>
		/// Also sends a NotificationContainer, a separate parameter packed with the model into one
		/// request message.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IGroupBookingService/CloneGroupBooking", ReplyAction = "http://vendor.example/IGroupBookingService/CloneGroupBookingResponse")]
		Task<GroupBookingModel> CloneGroupBookingAsync(GroupBookingModel model, NotificationContainer container);

		[OperationContract(Action = "http://vendor.example/IGroupBookingService/SaveBooking", ReplyAction = "http://vendor.example/IGroupBookingService/SaveBookingResponse")]
		Task<GroupBookingModel> SaveBookingAsync(SaveGroupBookingRequest saveRequest);

		[OperationContract(Action = "http://vendor.example/IGroupBookingService/FindGroupBookings", ReplyAction = "http://vendor.example/IGroupBookingService/FindGroupBookingsResponse")]
		Task<List<GroupBookingDto>> FindGroupBookingsAsync(GroupBookingFilter filter);

		[OperationContract(Action = "http://vendor.example/IGroupBookingService/ChangeStatus", ReplyAction = "http://vendor.example/IGroupBookingService/ChangeStatusResponse")]
		Task<GroupBookingModel> ChangeStatusAsync(ChangeGroupBookingStatusRequest request);

		/// <summary>
		/// Uses the generic NotificationContainer&lt;GroupBookingModel&gt;, unlike the plain
		/// container in CloneGroupBookingAsync.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IGroupBookingService/CreateBookingsInQuota", ReplyAction = "http://vendor.example/IGroupBookingService/CreateBookingsInQuotaResponse")]
		Task<GroupBookingModel> CreateBookingsInQuotaAsync(GroupBookingModel model, NotificationContainer<GroupBookingModel> container);

		/// <summary>
		/// Applies a status change request to the reservations whose ids are given in the list.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IGroupBookingService/ChangeIndividualBookingsStatus", ReplyAction = "http://vendor.example/IGroupBookingService/ChangeIndividualBookingsStatusResponse")]
		Task<GroupBookingModel> ChangeIndividualBookingsStatusAsync(ChangeGroupBookingStatusRequest request, List<long> reservationIds);

		/// <summary>
		/// Returns a plain Task, but the operation is not one-way, so awaiting still waits for the
		/// reply and sees any fault; cancellationReasonId is nullable and may be sent empty.
		/// </summary>
		[OperationContract(Action = "http://vendor.example/IGroupBookingService/CancelIndividualBookings", ReplyAction = "http://vendor.example/IGroupBookingService/CancelIndividualBookingsResponse")]
		Task CancelIndividualBookingsAsync(GroupBooking booking, NotificationContainer notifications, long? cancellationReasonId);
		#endregion
	}
}
