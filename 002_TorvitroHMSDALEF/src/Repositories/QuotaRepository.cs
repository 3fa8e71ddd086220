/*
 * Repository for Quota entities. It loads a single quota with its items, packages, company profile
 * and group-booking folio. It searches active quotas by text, quota or property, date overlap and
 * record cap. It finds the quotas in force for a property on a given day, allowing for each
 * quota's cut-off days. It also returns a bare, untracked quota.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Base;
using Quirco.Common.Infrastructure.Linq;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.BL.Contracts.Clients;
namespace Torvitro.HMS.DAL.EF.Repositories
{
    public class QuotaRepository:TorvitroRepository<Quota>,IQuotaRepository
    {
        /// <summary>
        /// The string path eager-loads QuotaItems and each item's Packages. The lambdas add the
        /// company profile and the group booking with its folio. Returns null when no quota has
        /// that id.
        /// </summary>
        public override Quota Get(long id)
        {
            return Data.Include("QuotaItems.Packages").Include(q=>q.CompanyProfile).Include(q=>q.GroupBooking.Folio).SingleOrDefault(q => q.Id == id);
        }
        public List<Quota> GetQuotasByFilter(QuotaFilter filter)
        {
            // Only active quotas are considered, with each ChannelQuotas entry's Channel loaded.
            var result=Data.Where(q=>q.IsActive).Include("ChannelQuotas.Channel");
            if(!string.IsNullOrEmpty(filter.Query))
            {
                // The text matches anywhere in the quota or company name, but only as a prefix of
                // the group booking's or company's GenericNo.
                result =
                    result.Where(
                        q =>
                        q.Name.Contains(filter.Query) || q.CompanyProfile.Name.Contains(filter.Query) ||
                        q.GroupBooking.GenericNo.StartsWith(filter.Query)||q.CompanyProfile.GenericNo.StartsWith(filter.Query));
            }
            if(filter.QuotaId!=null ) // quota id ima veci prioritet te ignoriramo property ukoliko je quota id prosledjen
            {
                result = result.Where(q => q.Id == filter.QuotaId.Value);
            }
            else if (filter.PropertyId != null) 
            {
                result = result.Where(q => q.PropertyId == filter.PropertyId.Value);
            }
            if(filter.DateRange!=null)
            {
                // Inclusive overlap: a quota ending on the range's first day, or starting on its
                // last day, still matches.
                result = result.Where(q => q.Range.DateTimeFrom <= filter.DateRange.DateTimeTo && q.Range.DateTimeTo >= filter.DateRange.DateTimeFrom);
            }
            if(filter.RecordCount!=null)
            {
                // Caps the result at RecordCount rows after all other conditions are applied. No
                // explicit ordering is set first.
                result = result.Take(filter.RecordCount.Value);
            }
            return result.ToList();
        }

        /// <summary>
        /// The date is shifted forward by each quota's CutOffThresholdDays. A quota qualifies if it
        /// starts on or before that shifted day and either ends on or after it or has
        /// BlocksReleaseDate on or before the date. Example: date 1 Mar with 3 cut-off days gives 4
        /// Mar. A quota running 2–10 Mar passes, while one running 5–10 Mar does not.
        /// </summary>
        public List<Quota> GetQuotasEffectiveOnDate(long propertyId, DateTime date)
        {
            // Dropping the time of day makes the comparisons work on whole days, matching
            // TruncateTime on the quota ranges in SQL.
            date=date.Date;
            return
                Data.Include(q => q.QuotaItems).Where(
                    i =>
                    i.PropertyId == propertyId && DbFunctions.TruncateTime(i.Range.DateTimeFrom)
                    <= DbFunctions.AddDays(date, i.CutOffThresholdDays) &&
                    (DbFunctions.AddDays(date, i.CutOffThresholdDays) <= DbFunctions.TruncateTime(i.Range.DateTimeTo)||i.BlocksReleaseDate<=date)&&i.IsActive)
                                               .ToList();
        }

       
        /// <summary>
        /// Loads only the quota row, with no related data, and detached from change tracking, so
        /// edits to it are not saved through the context. Returns null when not found.
        /// </summary>
        public Quota GetShortQuotaInfo(long quotaId)
        {
            return
                Data.AsNoTracking()
                .FirstOrDefault(q => q.Id == quotaId);
        }

        public QuotaRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator) : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }
    }
}
