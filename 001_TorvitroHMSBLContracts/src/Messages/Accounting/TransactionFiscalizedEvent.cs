/*
 * Prism pub-sub event that delivers a TransactionFiscalizedEventArgs payload to subscribers.
 */
using Prism.Events;

namespace Torvitro.HMS.BL.Contracts.Messages.Accounting
{
	public class TransactionFiscalizedEvent : PubSubEvent<TransactionFiscalizedEventArgs>
	{}
}
