// Stand-in for the Quirco framework (Quirco.Common): the notifications travelling with a request
// (the answered ones) or with a fault (the ones the server still needs answered).
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace Quirco.Common.Infrastructure.Confirmations
{
    [DataContract]
    public class NotificationContainer
    {
        [DataMember]
        public List<Notification> Items { get; set; } = new List<Notification>();

        /// <summary>Marks the notification with the same Id as answered, adding it when missing.</summary>
        public void MarkAsReviewed(Notification notification)
        {
            var item = Items.FirstOrDefault(i => i.Id == notification.Id);
            if (item == null)
                Items.Add(item = notification);
            item.IsReviewed = true;
        }

        public virtual bool IsReviewed(string notificationId)
        {
            return Items.Any(i => i.Id == notificationId && i.IsReviewed);
        }

        [OnDeserialized]
        private void OnDeserialized(StreamingContext context)
        {
            if (Items == null)
                Items = new List<Notification>();
        }
    }
}
