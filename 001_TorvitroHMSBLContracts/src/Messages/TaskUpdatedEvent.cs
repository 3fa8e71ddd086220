/*
 * Prism pub-sub event that delivers a TaskEventArg holding one Task to subscribers.
 */
using Torvitro.HMS.BL.Contracts.Messages.Args;
using Prism.Events;

namespace Torvitro.HMS.BL.Contracts.Messages
{
	public class TaskUpdatedEvent : PubSubEvent<TaskEventArg>
	{
	}
}
