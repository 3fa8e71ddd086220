/*
 * Message recording a reservation's status going from OldStatus to NewStatus, keyed by PmsId and
 * CrsId, with the modification time; statuses are plain strings.
 */
using System;

namespace Torvitro.HMS.BL.Contracts.Channels
{
    public class ReservationStatusChangedMessage
    {
        public String PmsId { get; set; }

        public String CrsId { get; set; }

        public String OldStatus { get; set; }

        public String NewStatus { get; set; }

        public DateTime ModifiedDate { get; set; }
    }
}
