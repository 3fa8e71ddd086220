/*
 * Fixed set of group booking statuses, each a code and a display name. GroupBooking.Status stores
 * the code, and GroupBooking.WorkflowStatus parses it back through EntityEnum.
 */
using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Status of a group booking (stored as its code in GroupBooking.Status).
    /// </summary>
    [DataContract]
    public class GroupBookingStatus : EntityEnum<GroupBookingStatus>
    {
        public static readonly GroupBookingStatus New = new GroupBookingStatus("NEW", "New");
        /// <summary>
        /// The stored code "CONF" is shorter than the name, so compare with the code and not the
        /// name.
        /// </summary>
        public static readonly GroupBookingStatus Confirmed = new GroupBookingStatus("CONF", "Confirmed");
        public static readonly GroupBookingStatus InHouse = new GroupBookingStatus("IN", "In house");
        public static readonly GroupBookingStatus Closed = new GroupBookingStatus("CLOSED", "Closed");

        public GroupBookingStatus()
        {
        }

        public GroupBookingStatus(string code, string name)
            : base(code, name)
        {
        }
    }
}
