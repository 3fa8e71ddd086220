/*
 * Immutable payload for TaskUpdatedEvent that carries one Task, not null-checked.
 */
using Torvitro.HMS.Entities.Tasks;

namespace Torvitro.HMS.BL.Contracts.Messages.Args
{
	public class TaskEventArg
	{
		public Task Task { get; }

		public TaskEventArg(Task task)
		{
			Task = task;
		}
	}
}
