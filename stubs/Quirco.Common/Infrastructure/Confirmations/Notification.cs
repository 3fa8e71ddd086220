// Stand-in for the Quirco framework (Quirco.Common): one question the server asks before it goes on
// with an operation, identified by Id; IsReviewed tells that the user has answered it.
using System;
using System.Runtime.Serialization;

namespace Quirco.Common.Infrastructure.Confirmations
{
    [DataContract]
    public class Notification
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public string Title { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool IsReviewed { get; set; }

        /// <summary>An already answered notification whose Id is the name of <paramref name="type"/>.</summary>
        public static Notification GetConfirmedNotification(Enum type)
        {
            return new Notification { Id = type.ToString(), IsReviewed = true };
        }
    }
}
