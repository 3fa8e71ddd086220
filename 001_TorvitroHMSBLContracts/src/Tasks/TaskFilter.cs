/*
 * Plain filter of optional task criteria: assigned or subscribed user, statuses, open date ranges
 * for creation, start, completion and due dates, linked task, reservation, group booking,
 * profiles, room, task types and free text.
 */
using System.Collections.Generic;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.BL.Contracts.Tasks
{
	public class TaskFilter
	{
        public long? AssignedOrSubscribedUserId { get; set; }
        public long? AssignedUserId { get; set; }
        /// <summary>
        /// Several statuses can be given at once as strings.
        /// </summary>
        public string[] Status { get; set; }
        public OpenDateRange CreatedDateRange { get; set; }
        public OpenDateRange StartedDateRange { get; set; }
        public OpenDateRange CompletedDateRange { get; set; }
        public OpenDateRange DueDateRange { get; set; }
        public long? LinkedTaskId { get; set; }
        public long? ReservationId { get; set; }

        public long? GroupBookingId { get; set; }

        public long? GuestProfileId { get; set; }

        public long? CompanyProfileId { get; set; }

        public long? RoomId { get; set; }

        public List<long> TaskTypeIds { get; set; }

        public string Query { get; set; }
	}
}
