/*
 * Fetches service item release facts through a stored procedure and maps each returned row to a
 * DTO. The filter's fields are passed positionally to the procedure. Each row is then projected
 * into guests with their phones and key cards, plus flat key card id and token arrays whose scope
 * depends on includeGuestsFromShare.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.ServiceItems;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Entities.Logging;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    [DontLogChanges]
    public class ServiceItemReleaseFactRepository : TorvitroRepository<ServiceItemReleaseFact>, IServiceItemReleaseFactRepository
    {
        public ServiceItemReleaseFactRepository(IUnitOfWork repositoryContext, IEntityMerger merger,
            IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        /// <summary>
        /// includeGuestsFromShare is both sent to the procedure and used in the mapping. When true,
        /// KeyCards and KeyTokens hold every card on the row; when false, they hold only cards
        /// whose ReservationId equals the row's ReservationId.
        /// </summary>
        public List<ServiceItemReleaseFactDto> GetListByFilter(ServiceItemReleaseFactFilter filter, bool includeGuestsFromShare)
        {
            // Arguments must follow the procedure's parameter order. Folio numbers are joined with
            // a pipe, so [12, 15] becomes "12|15", and a null list is passed as null. Enums are
            // passed as their int values. A null SupplementDateTimeRange sends null for both
            // bounds.
            var dbResult = Context.StoredProc_ServiceItemReleaseFactDb.Execute(
                filter.DateFrom,
                filter.DateTo,
                filter.ReferenceDate,
                (int)filter.DateRangeMode,
                filter.FolioNumbers != null ? string.Join("|", filter.FolioNumbers) : null,
                filter.IncludeCancelled,                
                filter.ReservationId,
                filter.ServiceItemId,
                filter.ServiceItemVariantId,
                filter.SupplementDateTimeRange?.DateTimeFrom,
                filter.SupplementDateTimeRange?.DateTimeTo,
                filter.Quantity,
                (int)filter.OrderedServicesDatesType,
                filter.HasNoTimeline,
                includeGuestsFromShare
                );

            // A row with no reservation guests, or a null guest list, gets a single placeholder
            // guest whose FirstName is the folio name. Otherwise each guest's phones are matched
            // on GuestInfoBaseId and its key cards on AccountId, both against the guest's Id. A
            // null ReleasedQuantity becomes 0.
            var models = dbResult.Select(
                s => new ServiceItemReleaseFactDto
                {
                    DateRange = new OpenDateRange(s.DateFrom, s.DateTo),
                    SupplementDateTime = s.ScheduledDate,
                    TransactionId = s.TransactionId,
                    FolioGenericNo = s.FolioNo,
                    FolioId = s.FolioId,
                    Count = s.Quantity,
                    Layout = s.Layout,
                    PointOfSaleId = s.PointOfSaleId,
                    ReleasedCount = s.ReleasedQuantity.GetValueOrDefault(),
                    RoomId = s.RoomId,
                    ServiceItemId = s.ServiceItem.Id,
                    ServiceItemVariantId = s.ServiceItemVariant.Id,
                    Guests =
                        (s.ReservationGuests != null && s.ReservationGuests.Any()
                            ? s.ReservationGuests.Select(
                                rg => new ReservationGuest
                                {
                                    FirstName = rg.FirstName,
                                    MiddleName = rg.MiddleName,
                                    LastName = rg.LastName,                                    
                                    SerializedTags = rg.SerializedTags,
                                    BirthDate = rg.BirthDate,
                                    Phones = s.GuestPhones?.Where(p => p.GuestInfoBaseId == rg.Id).Select(
                                        p => new GuestPhone { GuestInfoBaseId = p.GuestInfoBaseId, PhoneNumber = p.PhoneNumber }).ToList(),
                                    KeyCards = s.KeyCards.Where(c => c.AccountId == rg.Id).Select(
                                        c => new ReservationKeyCard { CardId = c.CardId, Token = c.Token }).ToList()

                                })
                            : new[] { new ReservationGuest { FirstName = s.FolioName } }).ToArray(),
                    KeyCards = includeGuestsFromShare
                                    ? s.KeyCards.Select(k => k.CardId).ToArray()
                                    : s.KeyCards.Where(k => k.ReservationId == s.ReservationId).Select(k => k.CardId).ToArray(),
                    KeyTokens = includeGuestsFromShare
                                    ? s.KeyCards.Select(k => k.Token).ToArray()
                                    : s.KeyCards.Where(k => k.ReservationId == s.ReservationId).Select(k => k.Token).ToArray(),
                    Tags = s.Tags,
                });

            // ToList materialises the projected DTOs, so the caller gets a concrete list; a
            // procedure returning no rows yields an empty list.
            return models.ToList();
        }
    }
}
