/*
 * Plain holder of unread and incomplete task counts, not a data contract.
 */
namespace Torvitro.HMS.BL.Contracts.Tasks
{
	public class TasksStatistics
	{
		public int UnreadCount { get; set; }
		public int IncompleteCount { get; set; }
	}
}
