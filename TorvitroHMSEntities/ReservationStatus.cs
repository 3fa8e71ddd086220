using System.Linq;
using System.Runtime.Serialization;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Status of a reservation (stored as its code in Reservation.Status).
    /// </summary>
    [DataContract]
    public class ReservationStatus : EntityEnum<ReservationStatus>
    {
        public static readonly ReservationStatus Reservation = new ReservationStatus("RES", "Reservation");
        public static readonly ReservationStatus WaitList = new ReservationStatus("WAIT", "Wait list");
        public static readonly ReservationStatus InHouse = new ReservationStatus("IN", "In house");
        public static readonly ReservationStatus TemporaryOut = new ReservationStatus("TMPOUT", "Temporary out");
        public static readonly ReservationStatus Out = new ReservationStatus("OUT", "Checked out");
        public static readonly ReservationStatus Cancel = new ReservationStatus("CANCEL", "Cancelled");
        public static readonly ReservationStatus NoShow = new ReservationStatus("NOSHOW", "No show");

        public ReservationStatus()
        {
        }

        public ReservationStatus(string code, string name)
            : base(code, name)
        {
        }

        /// <summary>Codes of guests staying in the hotel now.</summary>
        public static readonly string[] InHouseStates = { InHouse.Code, TemporaryOut.Code };

        /// <summary>Codes of reservations that hold or held a room (not wait-listed, cancelled or no-show).</summary>
        public static readonly string[] ActiveStates = { Reservation.Code, InHouse.Code, TemporaryOut.Code, Out.Code };

        public static bool IsActive(string status)
        {
            return ActiveStates.Contains(status);
        }

        /// <summary>Cancelled and no-show reservations.</summary>
        public static bool IsRejected(string status)
        {
            return status == Cancel.Code || status == NoShow.Code;
        }

        /// <summary>The guest has arrived (in house, temporarily out or checked out).</summary>
        public static bool IsSettled(ReservationStatus status)
        {
            return status == InHouse || status == TemporaryOut || status == Out;
        }

        /// <summary>The status is one of the given ones.</summary>
        public bool IsOneOf(params ReservationStatus[] statuses)
        {
            return statuses.Contains(this);
        }

        public static explicit operator ReservationStatus(string code)
        {
            return Parse(code);
        }
    }
}
