/*
 * Asks for one status transition, named by a string id, to be applied to a batch of reservations.
 * It also carries an optional cancellation reason and wait list id, a notification container and
 * the name of the workstation that sent it. Each property is a data contract member.
 */
using System.Runtime.Serialization;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    [DataContract]
    public class ChangeStatusBulkRequest
    {
        /// <summary>
        /// Leaves every member at its default, so all reference and nullable members are null.
        /// </summary>
        public ChangeStatusBulkRequest()
        {
        }

        /// <summary>
        /// Chains to the full constructor with no cancellation reason.
        /// </summary>
        public ChangeStatusBulkRequest(ReservationDto[] reservations, string transitionId, NotificationContainer notifications):
            this(reservations, transitionId, null, notifications)
        {
        }

        /// <summary>
        /// WaitListId and SourceWorkstationName are not set by any constructor and stay null until
        /// assigned.
        /// </summary>
        public ChangeStatusBulkRequest(ReservationDto[] reservations, string transitionId, long? cancellationReasonId, NotificationContainer notifications)
        {
            Reservations = reservations;
            TransitionId = transitionId;
            CancellationReasonId = cancellationReasonId;
            Notifications = notifications;
        }

        [DataMember]
        public ReservationDto[] Reservations { get; set; }

        [DataMember]
        public string TransitionId { get; set; }

        [DataMember]
        public long? CancellationReasonId { get; set; }

        [DataMember]
        public long? WaitListId { get; set; }

        [DataMember]
        public NotificationContainer Notifications { get; set; }


        /// <summary>
        /// Gets or sets the source workstation name.
        /// </summary>     
        [DataMember]
        public string SourceWorkstationName { get; set; }
    }
}
