/*
 * Carries a group booking model and a notification container typed to that model, as a request to
 * synchronize bookings.
 */
using System.Runtime.Serialization;
using Torvitro.HMS.BL.Contracts.Groups;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    [DataContract]
    public class SyncronizeBookingsRequest
    {
        /// <summary>
        /// This is the only constructor, so both the model and the container are supplied at
        /// creation.
        /// </summary>
        public SyncronizeBookingsRequest(GroupBookingModel model, NotificationContainer<GroupBookingModel> notificationContainer)
        {
            Model = model;
            NotificationContainer = notificationContainer;
        }

        [DataMember]
        public GroupBookingModel Model { get; set; }

        [DataMember]
        public NotificationContainer<GroupBookingModel> NotificationContainer { get; set; }
    }
}
