using System;
using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Widening of the validity of key cards around arrival and departure.
    /// </summary>
    [DataContract]
    public class KeyLockSettings
    {
        [DataMember]
        public TimeSpan? ArrivalTimeOffset { get; set; }

        [DataMember]
        public TimeSpan? DepartureTimeOffset { get; set; }
    }
}
