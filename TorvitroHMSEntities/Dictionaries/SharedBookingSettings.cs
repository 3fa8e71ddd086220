using System.Runtime.Serialization;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract]
    public class SharedBookingSettings
    {
        /// <summary>
        /// Shares of a shared booking are split by percentage automatically.
        /// </summary>
        [DataMember]
        public bool IsSplitPercentageAutomatic { get; set; }
    }
}
