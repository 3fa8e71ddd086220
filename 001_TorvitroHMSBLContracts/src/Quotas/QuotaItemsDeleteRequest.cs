/*
 * Data contract that asks for quota items to be deleted from a quota, together with a container
 * for notifications.
 */
using System.ComponentModel.DataAnnotations;
using Torvitro.HMS.Entities;
using System.Runtime.Serialization;
using Quirco.Common.Infrastructure.Confirmations;

namespace Torvitro.HMS.BL.Contracts.Quotas
{
    [DataContract]
    public class QuotaItemsDeleteRequest
    {
        [DataMember, Required]
        public Quota Quota { get; set; }

        [DataMember, Required]
        public QuotaItem[] QuotaItems { get; set; }

        /// <summary>
        /// Uses the non-generic NotificationContainer, unlike the group requests, which use a
        /// container typed to their model.
        /// </summary>
        [DataMember]
        public NotificationContainer Notifications { get; set; }

        public QuotaItemsDeleteRequest(Quota quota, QuotaItem[] quotaItems, NotificationContainer notifications) {
            Quota = quota;
            QuotaItems = quotaItems;
            Notifications = notifications;
        }
    }
}
