/*
 * Wraps a single booking with the id of the status transition to apply to it. It also carries a
 * notification container typed to the booking model and the name of the requesting workstation.
 */
using System.Runtime.Serialization;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    [DataContract]
    public class ChangeStatusRequest
    {
        /// <summary>
        /// This is the only constructor, so booking, transition and container are all supplied
        /// together. SourceWorkstationName stays null until set afterwards.
        /// </summary>
        public ChangeStatusRequest(BookingModel booking, string transitionId, NotificationContainer<BookingModel> notificationContainer)
        {
            Booking = booking;
            TransitionId = transitionId;
            NotificationContainer = notificationContainer;
        }

        [DataMember]
        public BookingModel Booking { get; set; }

        [DataMember]
        public string TransitionId { get; set; }

        [DataMember]
        public NotificationContainer<BookingModel> NotificationContainer { get; set; }


        /// <summary>
        /// Gets or sets the source workstation name.
        /// </summary>     
        [DataMember]
        public string SourceWorkstationName { get; set; }
    }
}
