/*
 * Loads the Transaction rows that match a TransactionFilter. GetByFilter starts from the base
 * repository's Data query and adds one Where clause for each filled-in filter field, so the
 * criteria combine with AND, and a filter with nothing set returns every transaction. The query
 * runs once, at ToList, with each transaction's folio pocket and its folio loaded eagerly.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
  public class TransactionRepository : TorvitroRepository<Transaction>, ITransactionRepository
  {
    public TransactionRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}

    public List<Transaction> GetByFilter(TransactionFilter filter)
    {
      IQueryable<Transaction> transactions = Data;

			// Notes must equal exactly either the transaction's own comment or its group
			// transaction's comment. A null or empty Notes value skips this step.
			if (!string.IsNullOrEmpty(filter.Notes))
			{
				transactions = transactions.Where(t =>
					t.Comment == filter.Notes || t.GroupTransaction.Comment == filter.Notes);
			}

      if (filter.PropertyId != null)
			{
				transactions = transactions.Where(t => t.PropertyId == filter.PropertyId.Value);
			}

      if (filter.ServiceItemsIds != null)
      {
        // A single id is compared by plain equality, while several ids use Contains, which Entity
        // Framework turns into an IN list. An empty array takes the Contains branch and so returns
        // no rows.
        if (filter.ServiceItemsIds.Length == 1)
        {
          var svcId = filter.ServiceItemsIds.First();
          transactions = transactions.Where(t => t.ServiceItemVariant.ServiceItemId == svcId);
        }
        else
        {
          transactions = transactions.Where(t => filter.ServiceItemsIds.Contains(t.ServiceItemVariant.ServiceItemId));
        }
      }

			if (filter.ServiceItemVariantNonEmpty)
			{
				transactions = transactions.Where(t => t.ServiceItemVariantId != null);
			}

      if (filter.DateRange != null)
      {
        // The range is half-open, with DateTimeFrom inclusive and DateTimeTo exclusive. For
        // example, a From at midnight of one day and a To at midnight of the next keep only that
        // day's scheduled transactions.
        if (filter.DateRange.DateTimeFrom.HasValue)
        {
          transactions = transactions.Where(t => t.ScheduledDate >= filter.DateRange.DateTimeFrom.Value);
        }

        if (filter.DateRange.DateTimeTo.HasValue)
        {
          transactions = transactions.Where(t => t.ScheduledDate < filter.DateRange.DateTimeTo);
        }
      }

      // WARNING: Do not remove Include - AccountingDataRetriever needs folio and it's pocket

      return transactions.Include(t => t.FolioPocket).Include(t=>t.FolioPocket.Folio).ToList();
    }
    }
}
