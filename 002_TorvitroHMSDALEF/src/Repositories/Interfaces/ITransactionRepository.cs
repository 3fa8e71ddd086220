/*
 * Repository contract for transactions that adds a list of the transactions matching a transaction
 * filter.
 */
using System.Collections.Generic;
using Quirco.Common.DAL;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ITransactionRepository : IRepository<Transaction>
    {
        List<Transaction> GetByFilter(TransactionFilter filter);
    }
}
