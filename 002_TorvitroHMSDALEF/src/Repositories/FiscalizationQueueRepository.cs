/*
 * Reads fiscalization queue items together with the transaction, folio and fiscal-operation data
 * they refer to. GetAsync and GetByIdDetailedAsync return one tracked item with eager includes,
 * and the detailed variant also loads the item's sibling transactions from the same folio into the
 * same context. GetByFilterAsync stacks optional filter conditions and returns detached items
 * carrying folio marketing data.
 */
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using System.Data.Entity;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Folio;
using Quirco.Common.DAL;
using Quirco.Common.DAL.Merging;
using Quirco.Common.DAL.EF;

namespace Torvitro.HMS.DAL.EF.Repositories
{
	public class FiscalizationQueueRepository : TorvitroRepository<FiscalizationQueue>, IFiscalizationQueueRepository
	{
		/// <summary>
		/// Replaces the base lookup so the item arrives with its folio marketing data and its last
		/// fiscal and post-fiscal operations; an unknown id yields null.
		/// </summary>
		public override Task<FiscalizationQueue> GetAsync(long id) => Data
			.Include(q => q.Transaction.FolioPocket.Folio.MarketingData)
			.Include(q => q.Transaction.LastFiscalOperation)
			.Include(q => q.Transaction.LastPostFiscalOperation)
			.FirstOrDefaultAsync(q => q.Id == id);


		public async Task<FiscalizationQueue> GetByIdDetailedAsync(long queueItemId)
		{
			var item = await Data
				.Include(q => q.Transaction.FolioPocket.Folio.MarketingData)
				.Include(q => q.Transaction.Invoice)
				.Include(q => q.Transaction.LastFiscalOperation)
				.Include(q => q.Transaction.LastPostFiscalOperation)
				
				.FirstOrDefaultAsync(q => q.Id == queueItemId);

			// Returning here keeps the code from reading item.Transaction when no item has the id.
			if (item == null)
			{
				return null;
			}

			var folioId = item.Transaction.FolioPocket.FolioId;

			if (item.Transaction.Invoice == null)
			{
				// load not invoiced transactions which are on the same folio
				await Context.Set<Transaction>()
					.Where(t => t.FolioPocket.FolioId == folioId && t.InvoiceId == null)
					.LoadAsync();
			}
			else
			{
				// load other transactions which are on the same folio and invoice (and the one that is currently going to be fiscalized)
				await Context.Set<Transaction>()
					.Where(t => t.FolioPocket.FolioId == folioId && t.InvoiceId == item.Transaction.InvoiceId)
					.LoadAsync();
			}
			// The sibling transactions are not returned; they are only materialized into the
			// context that also holds item.
			return item;
		}

		/// <summary>
		/// Each filter field that is set narrows the query and unset fields add no condition, so an
		/// empty filter returns every queue item.
		/// </summary>
		public async Task<FiscalizationQueue[]> GetByFilterAsync(FiscalizationQueueFilter filter)
		{
			var data = Data;

			if (filter.PropertyId.HasValue)
			{
				data = data.Where(d => d.PropertyId == filter.PropertyId);
			}

			if (filter.WorkstationId.HasValue)
			{
				data = data.Where(d => d.WorkstationId == filter.WorkstationId.Value);
			}

			if (filter.DateRange != null)
			{
				// The range is half-open: an item created exactly at DateTimeTo is excluded, one
				// created exactly at DateTimeFrom is included.
				data = data.Where(d => filter.DateRange.DateTimeFrom <= d.CreatedDate && d.CreatedDate < filter.DateRange.DateTimeTo);
			}

			// A null or empty status list means no status restriction.
			if (filter.Statuses != null && filter.Statuses.Any())
			{
				data = data.Where(d => filter.Statuses.Contains(d.Status));
			}

			if (filter.FolioId.HasValue)
			{
				data = data.Where(d => d.Transaction.FolioPocket.FolioId == filter.FolioId.Value);
			}

			if (filter.TransactionId.HasValue)
			{
				data = data.Where(d => d.TransactionId == filter.TransactionId.Value);
			}

			// Unlike Statuses, an empty ItemIds list is still applied and therefore matches no
			// item.
			if (filter.ItemIds != null)
			{
				data = data.Where(d => filter.ItemIds.Contains(d.Id));
			}

			// AsNoTracking returns detached items, so changes made to them are not seen by the
			// context.
			return await data.Include(d => d.Transaction.FolioPocket.Folio.MarketingData).AsNoTracking().ToArrayAsync();
		}

		public FiscalizationQueueRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
		{
		}
	}
}
