/*
 * Prism pub-sub event with an untyped object payload, so subscribers receive whatever the
 * publisher passes.
 */
using Prism.Events;

namespace Torvitro.HMS.BL.Contracts.Messages
{
	public class UpdateTarificatorPaymentsEvent : PubSubEvent<object>
	{
	}
}
