using Quirco.Common.DAL;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Entities;

namespace Torvitro.HMS.DAL.Repositories
{
    public interface ITransactionRepository : IRepository<Transaction>
    {
        List<Transaction> GetByFilter(TransactionFilter filter);
    }
}
