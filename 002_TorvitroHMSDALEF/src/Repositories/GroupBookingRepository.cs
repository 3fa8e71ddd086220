/*
 * Reads group bookings. Get assembles one booking with its quotas, status history, folio, company
 * profiles, agents and custom field values, and FindGroupBookings returns filtered summary rows.
 * The filters in FindGroupBookings stack on one IQueryable and run as a single query at ToList.
 * GetByGenericNo resolves a number to an id and then calls Get.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Common.Logging;
using Torvitro.HMS.BL.Contracts.Booking.Groups;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Logging;
using Unity;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    [DontLogChanges]
    public class GroupBookingRepository : TorvitroRepository<GroupBooking>, IGroupBookingRepository
    {
        private readonly IFolioRepository _folioRepository;

        /// <summary>
        /// Unity builds the repository through this constructor, which chains to the shorter one
        /// and then stores the folio repository.
        /// </summary>
        [InjectionConstructor]
        public GroupBookingRepository(IUnitOfWork repositoryContext, IEntityMerger merger,
            IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator,
            IFolioRepository folioRepository)
            : this(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
            _folioRepository = folioRepository;
        }

        /// <summary>
        /// Objects built this way have no folio repository, so Get fails for bookings that have a
        /// FolioId.
        /// </summary>
        public GroupBookingRepository(IUnitOfWork repositoryContext, IEntityMerger merger,
            IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }


        public override GroupBooking Get(long id)
        {
            // Single throws when no booking has this id, so a missing id is an error here.
            var res = Data.Single(a => a.Id == id);

            // Quotas are queried separately, together with their items' variants, packages and
            // company profile and their parent quota, and are then assigned to the booking.
            res.Quotas =
                Context.Set<Quota>().Include("QuotaItems.ServiceItemVariants").Include("QuotaItems.Packages")
                    .Include("QuotaItems.CompanyProfile")
                    .Include(q => q.Parent)
                    .Where(
                        q => q.GroupBookingId == res.Id).ToList();

            res.StatusChangeLog = Context.Set<GroupBookingStatusChangeLog>().Where(a => a.GroupBookingId == id).OrderBy(a => a.ModifiedDate).ToList();

            if (res.FolioId != null)
            {
                res.Folio = _folioRepository.Get(res.FolioId.Value);
            }
            // Both company profiles are loaded explicitly. Their custom field values and folio are
            // loaded too, but only when the profile is present.
            Context.Entry(res).Reference(r => r.CompanyProfile).Load();
            if (res.CompanyProfile != null)
            {
                Context.Entry(res.CompanyProfile).Collection(c => c.CustomFieldValues).Load();
                Context.Entry(res.CompanyProfile).Reference(c => c.Folio).Load();
            }
            
            Context.Entry(res).Reference(r => r.PayingCompanyProfile).Load();

            if (res.PayingCompanyProfile != null)
            {
                Context.Entry(res.PayingCompanyProfile).Collection(c => c.CustomFieldValues).Load();
                Context.Entry(res.PayingCompanyProfile).Reference(c => c.Folio).Load();
            }

            res.BookingAgents =
                Context.Set<GroupBookingAgent>().Include("Account.CompanyComissions").Include(
                    ra => ra.CompanyComission).Where(ra => ra.GroupBookingId == id).ToList();


            Context.Entry(res).Collection(i => i.CustomFieldValues).Load();

            return res;
        }


        public GroupBooking GetByGenericNo(string genericNo)
        {
            // Only the id is needed here, because Get then loads the full booking in further
            // queries. Null is returned when the number is unknown.
            var b = Data.FirstOrDefault(r => r.GenericNo == genericNo);
            if (b == null)
                return null;

            return Get(b.Id);
        }

        public GroupBooking GetShortInfo(long id)
        {
            // Returns just the booking row, without the related data that Get attaches.
            return Data.Find(id);
        }

        public List<GroupBookingDto> FindGroupBookings(GroupBookingFilter filter)
        {
            IQueryable<GroupBooking> query = Data;

            if (filter.PropertyId.HasValue)
            {
                query = query.Where(d => d.PropertyId == filter.PropertyId.Value);
            }

            if (filter.Limit.HasValue)
            {
                query = query.OrderByDescending(gb => gb.Id);
            }

            if (!string.IsNullOrEmpty(filter.Query))
            {
                // The text matches the end of the generic number, or any part of the booking name,
                // company name or paying company name.
                query =
                    query.Where(
                        gb =>
                            gb.GenericNo.EndsWith(filter.Query) || gb.Name.Contains(filter.Query) ||
                            gb.CompanyProfile.Name.Contains(filter.Query) ||
                            gb.PayingCompanyProfile.Name.Contains(filter.Query));
            }
            if (filter.Statuses != null && filter.Statuses.Count > 0)
            {
                // Statuses are compared by their Code against the booking's Status.
                var statuses = filter.Statuses.Select(s => s.Code).ToArray();
                query = query.Where(r => statuses.Contains(r.Status));
            }


            if (filter.TagIds != null && filter.TagIds.Any())
            {
                // Each id is wrapped in slashes, so tag 5 becomes /5/, which matches /3/5/ but not
                // /15/. A booking that has any one of the tags passes.
                var likeTexts = filter.TagIds.Select(tagId => "/" + tagId + "/");
                query =
                    query.Where(
                        r =>
                        likeTexts.Any(
                            lt =>
                            r.SerializedTags.Contains(lt)));
            }

            // Range comes from the first quota, and Quota is the parent of the first active quota.
            // Balance, currency and tax schema are taken from the booking's folio.
            var resultQuery = query.Select(a => new GroupBookingDto
            {
                GenericNo = a.GenericNo,
                GroupBookingId = a.Id,
                Range = a.Quotas.FirstOrDefault().Range,
                Status = a.Status,
                Name = a.Name,
                CompanyName = a.CompanyProfile.Name, 
                PayingCompanyName = a.PayingCompanyProfile.Name,
                PropertyId = a.PropertyId,
                Balance = a.Folio.LocalCurrencyBalance,
                BalanceCurrencyId = a.Folio.LocalCurrencyId,
                SerializedTags = a.SerializedTags,
                GuaranteeKindId = a.GuaranteeKindId,
                Notes = a.Notes,
                Quota = a.Quotas.FirstOrDefault(q => q.IsActive).Parent,
                TaxSchemaId = a.Folio.TaxSchemaId
            });
            // The date range is applied before Take, so the limit counts only matching rows.
            if (filter.Range != null)
            {
                // A booking passes only when its range lies inside the filter's bounds, and each
                // bound is optional.
                if (filter.Range.DateTimeFrom != null)
                    resultQuery = resultQuery.Where(g => g.Range.DateTimeFrom >= filter.Range.DateTimeFrom.Value);
                if (filter.Range.DateTimeTo != null)
                    resultQuery = resultQuery.Where(g => g.Range.DateTimeTo <= filter.Range.DateTimeTo.Value);
            }

            //Note: не брать в выборку все заявки, когда мы хотим получить только 
            //последние:
            if (filter.Limit.HasValue)
            {
                resultQuery = resultQuery.Take(filter.Limit.Value);
            }

            return resultQuery.ToList();
        }

        public List<long> GetGroupBookingIdsByStatus(long propertyId, string[] statuses)
        {
            // Returns only ids, for bookings at this property whose status is one of the given
            // codes.
            return Data.Where(a => a.PropertyId == propertyId && statuses.Contains(a.Status)).Select(a => a.Id).ToList();
        }
    }
}
