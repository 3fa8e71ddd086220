using System.Collections.Generic;
using System.Linq;

namespace Torvitro.HMS.Entities
{
    /// <summary>
    /// Walks transactions together with the detail transactions grouped under them.
    /// </summary>
    public static class TransactionExtensions
    {
        /// <summary>
        /// Each transaction followed by its details, depth first; without
        /// <paramref name="includeGroupHeaders"/> a transaction that has details is left out and
        /// only its details are given.
        /// </summary>
        public static IEnumerable<Transaction> IterateTransactionDetails(this IEnumerable<Transaction> transactions, bool includeGroupHeaders = true)
        {
            if (transactions == null)
                yield break;
            foreach (var transaction in transactions)
            {
                var details = transaction.TransactionsInGroup?.Where(t => !t.IsDeleted).ToList();
                if (details == null || details.Count == 0)
                {
                    yield return transaction;
                    continue;
                }
                if (includeGroupHeaders)
                    yield return transaction;
                foreach (var detail in details.IterateTransactionDetails(includeGroupHeaders))
                    yield return detail;
            }
        }
    }
}
