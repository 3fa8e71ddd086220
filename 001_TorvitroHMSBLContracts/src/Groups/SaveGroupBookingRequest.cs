/*
 * Data contract that asks for a group booking to be saved. Besides the model, sync mode and
 * notification container, it has two flags that control release of extension blocks and creation
 * of individual bookings.
 */
using System.Runtime.Serialization;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Groups
{
    [DataContract]
    [KnownType(typeof(SynchronizationMode))]
    public class SaveGroupBookingRequest
    {
        [DataMember]
        public GroupBookingModel Model { get; set; }

        [DataMember]
        public SynchronizationMode SyncMode { get; set; }

        [DataMember]
        public NotificationContainer<GroupBookingModel> NotificationContainer { get; set; }

        [DataMember]
        public bool ReleaseExtensionBlocks { get; set; }

        [DataMember]
        public bool CreateIndividualBookings { get; set; }

        /// <summary>
        /// The constructor does not set ReleaseExtensionBlocks or CreateIndividualBookings, so both
        /// are false unless the caller assigns them afterwards.
        /// </summary>
        public SaveGroupBookingRequest(GroupBookingModel model, SynchronizationMode syncMode, NotificationContainer<GroupBookingModel> notificationContainer) {
            Model = model;
            SyncMode = syncMode;
            NotificationContainer = notificationContainer;
        }
    }
}
