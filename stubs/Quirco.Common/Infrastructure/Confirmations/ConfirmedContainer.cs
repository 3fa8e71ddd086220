// Stand-in for the Quirco framework (Quirco.Common): a container that answers every question yes.
using System.Runtime.Serialization;

namespace Quirco.Common.Infrastructure.Confirmations
{
    [DataContract]
    public class ConfirmedContainer : NotificationContainer
    {
        public override bool IsReviewed(string notificationId)
        {
            return true;
        }
    }
}
