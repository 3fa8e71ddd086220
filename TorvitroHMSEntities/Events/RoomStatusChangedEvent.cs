using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Events
{
    /// <summary>Rooms whose status changed, with their current data.</summary>
    [DataContract]
    public class RoomStatusChangedEvent : IEvent
    {
        [DataMember]
        public List<Room> Rooms { get; set; }
    }
}
