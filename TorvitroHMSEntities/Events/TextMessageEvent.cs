using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    /// <summary>
    /// A text message from one user to another (or to everyone when no recipient is given).
    /// </summary>
    [DataContract]
    public class TextMessageEvent : IEvent
    {
        public TextMessageEvent()
        {
        }

        public TextMessageEvent(string author, string message)
        {
            Author = author;
            Message = message;
            Date = DateTime.Now;
        }

        [DataMember]
        public string Author { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public DateTime Date { get; set; }

        [DataMember]
        public TextMessageLevel Level { get; set; }

        /// <summary>Login of the recipient; null or empty sends the message to everyone.</summary>
        [DataMember]
        public string RecipientUserName { get; set; }
    }
}
