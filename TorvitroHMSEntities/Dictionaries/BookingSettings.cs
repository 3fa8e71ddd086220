using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract]
    public class BookingSettings
    {
        /// <summary>
        /// Length of a new booking in charge units.
        /// </summary>
        [DataMember]
        public int? DefaultLength { get; set; }

        /// <summary>
        /// Agent commission of a booking is fixed once set.
        /// </summary>
        [DataMember]
        public bool? FixCommission { get; set; }

        [DataMember]
        public bool? AllowPastDataChanges { get; set; }
    }
}
