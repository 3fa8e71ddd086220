/*
 * Data contract that asks for a status transition on a group booking. It carries the model, a
 * transition identifier string, a notification container typed to the model and a synchronization
 * mode.
 */
using System.Runtime.Serialization;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Groups {
    [DataContract]
    public class ChangeGroupBookingStatusRequest {
        [DataMember]
        public GroupBookingModel Model { get; set; }

        [DataMember]
        public string TransitionId { get; set; }

        [DataMember]
        public NotificationContainer<GroupBookingModel> NotificationContainer { get; set; }

        [DataMember]
        public SynchronizationMode SyncMode { get; set; }

        /// <summary>
        /// The syncMode parameter is optional and falls back to SynchronizationMode.Default when
        /// omitted. All four values are stored as passed, with no null checks.
        /// </summary>
        public ChangeGroupBookingStatusRequest(GroupBookingModel model, string transitionId,
            NotificationContainer<GroupBookingModel> notificationContainer, SynchronizationMode syncMode = SynchronizationMode.Default) {
            Model = model;
            TransitionId = transitionId;
            NotificationContainer = notificationContainer;
            SyncMode = syncMode;
        }
    }
}
