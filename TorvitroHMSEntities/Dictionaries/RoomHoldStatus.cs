using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Who put a room on hold, when and why.
    /// </summary>
    [DataContract]
    public class RoomHoldStatus
    {
        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public long? CreatedUserId { get; set; }

        [DataMember]
        public string Comment { get; set; }
    }
}
