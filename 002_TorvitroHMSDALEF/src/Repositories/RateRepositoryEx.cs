/*
 * Serves rate definitions from an in-memory cache: GetAllInternal loads active, unexpired rates
 * with their child rows, and the code lookups search GetAll(). GetByIdAvoidCache skips that list
 * and reads one rate, whatever its state, straight from the context with the same child rows. Any
 * saved batch that contains a rate tells the base class to drop the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Infrastructure.Cache;
using Quirco.Common.Infrastructure.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories
{
	public class RateRepositoryEx : TorvitroCachedRepository<Rate>, IRateRepositoryEx
	{
		/// <summary>
		/// Static, so every RateRepositoryEx instance in the process shares one cache storage
		/// instead of holding one per unit of work.
		/// </summary>
		protected static readonly ICacheStorage RateServerCacheStorage = new InMemoryCacheStorage();

		protected override ICacheStorage CacheStorage
		{
			get { return RateServerCacheStorage; }
		}

		public RateRepositoryEx(IUnitOfWork context, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(context, merger, contextFactory, genericNumberGenerator)
		{
		}

		/// <summary>
		/// Each Iterate() call runs one query that loads one kind of child row (variants, matrix
		/// rows, cells, stay periods and so on) belonging to active rates whose range has not
		/// ended. The context therefore already holds these rows when the rates are read at the
		/// end. The filter is written out for each table because children reach their rate through
		/// one, two or three navigation steps.
		/// </summary>
		protected override IEnumerable<Rate> GetAllInternal()
		{
			var ctx = (TorvitroContext)Context;
			ctx.RateVariants.Where(ar => ar.Rate.IsActive && ar.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();
			ctx.RateApplicablePackages.Where(ar => ar.Rate.IsActive && ar.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();
			ctx.RateApplicableRoomTypes.Where(ar => ar.Rate.IsActive && ar.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();
			ctx.RateVariantMatrixRows.Where(ar => ar.RateVariant.Rate.IsActive && ar.RateVariant.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();
			ctx.RateVariantMatrixColumns.Where(ar => ar.RateVariant.Rate.IsActive && ar.RateVariant.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();
			ctx.RateVariantSeasonCodes.Where(ar => ar.RateVariant.Rate.IsActive && ar.RateVariant.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();
			ctx.RateVariantDayTypes.Where(ar => ar.RateVariant.Rate.IsActive && ar.RateVariant.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();
			ctx.RateVariantLoadSegments.Where(ar => ar.RateVariant.Rate.IsActive && ar.RateVariant.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();
			ctx.RateVariantRateStayPeriods.Where(ar => ar.RateVariant.Rate.IsActive && ar.RateVariant.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();
			ctx.RateVariantMatrixCells.Where(ar => ar.RateVariantMatrixRow.RateVariant.Rate.IsActive && ar.RateVariantMatrixRow.RateVariant.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();
			ctx.RateVariantMatrixRowPackages.Where(ar => ar.RateVariantMatrixRow.RateVariant.Rate.IsActive && ar.RateVariantMatrixRow.RateVariant.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();
			ctx.RateStayPeriods.Where(ar => ar.Rate.IsActive && ar.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();
			ctx.RateVariantPackageItemPrices.Where(ar => ar.RateVariant.Rate.IsActive && ar.RateVariant.Rate.Range.DateTimeTo >= DateTime.Now).Iterate();

			// A rate stays in while DateTimeTo is at or after the current local time: with
			// DateTimeTo at 12:00, it is returned at 11:59 and at 12:00 but not at 12:01. ToList
			// fixes the SortOrder order at load time.
			return Data.Where(a => a.IsActive && a.Range.DateTimeTo >= DateTime.Now).OrderBy(a => a.SortOrder).ToList();
		}

		public Rate GetByCode(string code)
		{
			// Searches GetAll() rather than Data, so it sees only what that list holds; returns
			// the first match, or null when no rate has the code.
			return GetAll().FirstOrDefault(r => r.Code == code);
		}

		public Rate GetBySystemCode(string code)
		{
			return GetAll().FirstOrDefault(r => r.SystemCode == code);
		}

		/// <summary>
		/// Unlike GetAllInternal, filters only by id, so inactive or expired rates are also
		/// returned with their children; returns null when the id does not exist.
		/// </summary>
		public Rate GetByIdAvoidCache(long rateId)
		{
			// Nemám důvěru v cachování IQueryable tedy předpřednačetám připsanými kolekcemi
			var ctx = (TorvitroContext)Context;
			ctx.RateVariants.Where(ar => ar.RateId == rateId).Iterate();
			ctx.RateApplicablePackages.Where(ar => ar.RateId == rateId).Iterate();
			ctx.RateApplicableRoomTypes.Where(ar => ar.RateId == rateId).Iterate();
			ctx.RateVariantMatrixRows.Where(ar => ar.RateVariant.RateId == rateId).Iterate();
			ctx.RateVariantMatrixColumns.Where(ar => ar.RateVariant.RateId == rateId).Iterate();
			ctx.RateVariantSeasonCodes.Where(ar => ar.RateVariant.RateId == rateId).Iterate();
			ctx.RateVariantDayTypes.Where(ar => ar.RateVariant.RateId == rateId).Iterate();
			ctx.RateVariantLoadSegments.Where(ar => ar.RateVariant.RateId == rateId).Iterate();
			ctx.RateVariantRateStayPeriods.Where(ar => ar.RateVariant.RateId == rateId).Iterate();
			ctx.RateVariantMatrixCells.Where(ar => ar.RateVariantMatrixRow.RateVariant.RateId == rateId).Iterate();
			ctx.RateVariantMatrixRowPackages.Where(ar => ar.RateVariantMatrixRow.RateVariant.RateId == rateId).Iterate();
			ctx.RateStayPeriods.Where(ar => ar.RateId == rateId).Iterate();
			ctx.RateVariantPackageItemPrices.Where(ar => ar.RateVariant.RateId == rateId).Iterate();

			return Data.FirstOrDefault(r => r.Id == rateId);
		}

		public override bool ShouldInvalidateCache(System.Collections.IEnumerable updatedEntities)
		{
			// A rate may have been cached before being deactivated or expired by this change, so
			// any rate in the batch invalidates the cache.
			return updatedEntities.Cast<Rate>().Any();
		}

		protected override TimeSpan CacheUpdateWaitTime()
		{
			return TimeSpan.FromMinutes(1);
		}
	}
}
