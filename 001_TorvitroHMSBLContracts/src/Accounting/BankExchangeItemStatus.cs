/*
 * States a bank exchange item can take: pending analysis or processing, skipped, processed, error,
 * and import outcomes.
 */
namespace Torvitro.HMS.BL.Contracts.Accounting
{
	public enum BankExchangeItemStatus
	{
		PendingAnalyze,
		PendingProcess,
		/// <summary>
		/// The existing comment reads "skip the amount (do not analyse it)".
		/// </summary>
		Skip, // пропустить сумму (не разбирать)
		Processed,
		Error,
		NotImported,
		NotImportedSelected,
		AlreadyImported,
		LynxFolioNotFound
	}
}
