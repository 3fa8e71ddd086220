/*
 * Immutable payload for TransactionFiscalizedEvent that holds one Transaction; the constructor
 * throws ArgumentNullException on null, so subscribers always get a Transaction.
 */
using System;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.BL.Contracts.Messages.Accounting
{
	public class TransactionFiscalizedEventArgs
	{
		public Transaction Transaction { get; }

		public TransactionFiscalizedEventArgs(Transaction transaction)
		{
			if (transaction == null)
			{
				throw new ArgumentNullException();
			}

			Transaction = transaction;
		}
	}
}
