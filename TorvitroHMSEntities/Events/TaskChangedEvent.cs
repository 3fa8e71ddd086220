/*
 * Event carrying the Id of a changed task to subscribed clients.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.Events
{
    /// <summary>A task changed.</summary>
    [DataContract]
    public class TaskChangedEvent : IEvent
    {
        [DataMember]
        public long TaskId { get; set; }
    }
}
