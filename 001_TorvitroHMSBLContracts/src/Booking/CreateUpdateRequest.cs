/*
 * Holds option flags for creating or updating a booking, all serialized as data contract fields.
 */
using System.Runtime.Serialization;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    [DataContract]
    public class CreateUpdateRequest
    {
        /// <summary>
        /// Default is one shared static instance built with the initializers. Only
        /// ReloadBookingAfterSave is true on it.
        /// </summary>
        public static CreateUpdateRequest Default = new CreateUpdateRequest();

        [DataMember]
        public bool ForceChangesPublishing;

        [DataMember]
        public bool DontCleanupQuotaValues;

        [DataMember]
        public bool ReloadBookingAfterSave = true;
    }
}
