/*
 * Read-only view of a booking that also takes part in workflow, cancellation and managed
 * validation. It exposes property, reservation, room type, rate, room and quota ids, planned,
 * actual and fact arrival and departure dates, status and charge unit as strings, and split and
 * irrevocable flags.
 */
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities.Validation;
using Quirco.Common.Workflow;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    public interface IBookingModel: IWorkflowObject, ICancelableEntity, IManagedValidation
    {
        long PropertyId { get; }
        long ReservationId { get; }
        System.DateTime ArrivalDate { get; }
        System.DateTime? ActualArrivalDate { get; }
        System.DateTime DepartureDate { get; }
        System.DateTime? ActualDepartureDate { get; }
        System.DateTime? FactArrivalDateTime { get; }
        System.DateTime? FactDepartureDateTime { get; }
        long? WaitListId { get; }

        string Status { get; }
        string StayChargeUnit { get; }

        long RoomTypeId { get; }
        long? RateId { get; }
        long? RoomId { get; }
        long? CurrentRoomId { get; }

        bool IsSplitted { get; }
        long? QuotaId { get; }
        /// <summary>
        /// IsLate is the only member with a setter.
        /// </summary>
        bool IsLate { get; set; }
        bool Irrevocable { get; }
    }
}
