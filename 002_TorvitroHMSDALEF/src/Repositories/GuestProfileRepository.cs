/*
 * Reads guest profiles from the Entity Framework context, either as full entities or as flat DTOs
 * projected in the database. GetByFilter and GetDtosByFilter both start from GetByFilterInternal's
 * query and differ in what they load or project. Get assembles one profile step by step: one query
 * for the profile with its document, addresses and phones, then the folio through the folio
 * repository, then optional references, custom field values and external ids. Only the longer
 * constructor sets the folio and reservation repositories that Get and GetGuestVisits call.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Quirco.Common.Infrastructure.PhoneticSearch;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.Entities;
using Torvitro.HMS.DAL.Repositories;
using Quirco.Common.Infrastructure.Linq;

namespace Torvitro.HMS.DAL.EF.Repositories
{
    public partial class GuestProfileRepository : TorvitroRepository<GuestProfile>, IGuestProfileRepository
    {
        private readonly IFolioRepository _folioRepository;
        private readonly IReservationRepository _reservationRepository;
        private readonly IPhoneticProcessor _phoneticProcessor;

        /// <summary>
        /// Chains to the shorter constructor for the base setup, then keeps the three
        /// collaborators.
        /// </summary>
        public GuestProfileRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator, IFolioRepository folioRepository, IReservationRepository reservationRepository, IPhoneticProcessor phoneticProcessor)
            : this(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
            _folioRepository = folioRepository;
            _reservationRepository = reservationRepository;
            _phoneticProcessor = phoneticProcessor;
        }

        /// <summary>
        /// Leaves the three collaborator fields null.
        /// </summary>
        public GuestProfileRepository(IUnitOfWork repositoryContext, IEntityMerger merger, IDbContextFactory contextFactory, IGenericNumberGenerator genericNumberGenerator)
            : base(repositoryContext, merger, contextFactory, genericNumberGenerator)
        {
        }

        /// <summary>
        /// Returns entities the context does not track, with the folio, its marketing data, phones,
        /// visa and document data loaded in the same query, so callers can read them without
        /// further loads.
        /// </summary>
        public List<GuestProfile> GetByFilter(BL.Contracts.Clients.GuestProfileFilter filter)
        {
            return GetByFilterInternal(filter)
                .Include(d => d.Folio)
                .Include(d => d.Folio.MarketingData)
                .Include(d => d.Phones)
                .Include(d => d.VisaData)
                .Include(d => d.DocumentData)
                .AsNoTracking()
                .ToList();
        }

        /// <summary>
        /// Projects straight to GuestProfileDto in SQL, so only the selected columns and aggregates
        /// leave the database. The FindMatchingProfiles branch adds the phonetic names and the
        /// whole DocumentData; the other branch adds discount ids, marketing data and title
        /// instead.
        /// </summary>
        public List<GuestProfileDto> GetDtosByFilter(BL.Contracts.Clients.GuestProfileFilter filter)
        {
            var guestProfilesQuery = GetByFilterInternal(filter).AsNoTracking();

            if (filter.FindMatchingProfiles)
            {
                return guestProfilesQuery
                    .Select(d => new GuestProfileDto
                    {
                        Id = d.Id,
                        GenericNo = d.GenericNo,
                        Balance = d.Folio.LocalCurrencyBalance,
                        BalanceCurrencyId = d.Folio.LocalCurrencyId,
                        BirthDate = d.BirthDate,
                        CompanyName = d.CompanyProfile.Name,
                        DocumentNumber = d.DocumentData.DocumentNumber,
                        DocumentSeries = d.DocumentData.DocumentSeries,
                        FirstName = d.FirstName,
                        MiddleName = d.MiddleName,
                        LastName = d.LastName,
                        Email = d.Email,
                        Phone = d.Phones.FirstOrDefault() != null ? d.Phones.FirstOrDefault().PhoneNumber : null,
                        Gender = d.Sex,
                        Status = d.Status,
                        Tags = d.SerializedTags,
                        VisitsCount = d.ReservationGuests.Count(r => r.Reservation.Status == ReservationStatus.Out.Code || r.Reservation.Status == ReservationStatus.InHouse.Code),
                        LastVisitDate = d.ReservationGuests
                            .Where(r => r.Reservation.Status == ReservationStatus.Out.Code || r.Reservation.Status == ReservationStatus.InHouse.Code)
                            .Max(r => r.Reservation.DepartureDate),
                        CreatedUserId = d.CreatedUserId,
                        CreatedDate = d.CreatedDate,
                        ModifiedDate = d.ModifiedDate,
                        PhoneticFirstName = d.PhoneticFirstName,
                        PhoneticLastName = d.PhoneticLastName,
                        PhoneticMiddleName = d.PhoneticMiddleName,
                        DocumentData = d.DocumentData,
                    })
                    .AsNoTracking()
                    .ToList();
            }

            return guestProfilesQuery
                .Select(d => new GuestProfileDto
                {
                    Id = d.Id,
                    GenericNo = d.GenericNo,
                    Balance = d.Folio.LocalCurrencyBalance,
                    BalanceCurrencyId = d.Folio.LocalCurrencyId,
                    BirthDate = d.BirthDate,
                    CompanyName = d.CompanyProfile.Name,
                    DocumentNumber = d.DocumentData.DocumentNumber,
                    DocumentSeries = d.DocumentData.DocumentSeries,
                    FirstName = d.FirstName,
                    MiddleName = d.MiddleName,
                    LastName = d.LastName,
                    Email = d.Email,
                    Phone = d.Phones.FirstOrDefault() != null ? d.Phones.FirstOrDefault().PhoneNumber : null,
                    Gender = d.Sex,
                    Status = d.Status,
                    Tags = d.SerializedTags,
                    VisitsCount = d.ReservationGuests.Count(r => r.Reservation.Status == ReservationStatus.Out.Code || r.Reservation.Status == ReservationStatus.InHouse.Code),
                    LastVisitDate = d.ReservationGuests
                        .Where(r => r.Reservation.Status == ReservationStatus.Out.Code || r.Reservation.Status == ReservationStatus.InHouse.Code)
                        .Max(r => r.Reservation.DepartureDate),
                    CreatedUserId = d.CreatedUserId,
                    CreatedDate = d.CreatedDate,
                    ModifiedDate = d.ModifiedDate,
                    ManualDiscountId = d.ManualDiscountId,
                    AutomaticDiscountId = d.AutomaticDiscountId,
                    MarketingData = d.Folio.MarketingData,
                    Title = d.Title
                })
                .AsNoTracking()
                .ToList();
        }

        /// <summary>
        /// Returns the first profile with this generic number, or null; unlike Get, no related data
        /// is loaded.
        /// </summary>
        public GuestProfile GetByGenericNo(string genericNo, int? requestTransactionsLoadLimit)
        {
            return Data
                .FirstOrDefault(up => up.GenericNo == genericNo);
        }

        /// <summary>
        /// Looks the profile up by its Guid with no related data loaded; null when none matches.
        /// </summary>
        public GuestProfile GetByGuid(Guid guid, int? requestTransactionsLoadLimit)
        {
            return Data.FirstOrDefault(p=>p.Guid==guid);
        }

        /// <summary>
        /// Hands a query for every reservation that lists this guest to the reservation repository
        /// to shape into visit rows, then materializes the result with ToList.
        /// </summary>
        public List<GuestVisitDto> GetGuestVisits(long guestProfileId)
        {
            return _reservationRepository
                .GetGuestVisitInformation(Context.Set<Reservation>()
                    .Where(r => r.ReservationGuests.Any(rg => rg.GuestProfileId == guestProfileId)))
                .ToList();
        }

        /// <summary>
        /// The plain lookup passes a transaction load limit of 0 into the folio load.
        /// </summary>
        public override GuestProfile Get(long id)
        {
            return Get(id, 0);
        }

        public GuestProfile Get(long id, int? requestTransactionsLoadLimit)
        {
            // Document data, addresses and phones come with the profile query itself; the
            // remaining parts are loaded separately below.
            var res = Data
                .Include(a=>a.DocumentData)
                .Include(a=>a.GuestAddresses)
                .Include(a=>a.Phones)
                .FirstOrDefault(r => r.Id == id);

            if (res != null)
            {
                // The folio is fetched through the folio repository, passing true and the caller's
                // transaction limit; a profile without a folio id skips this call.
                if (res.FolioId.HasValue)
                {
                    res.Folio = _folioRepository.Get(res.FolioId.Value, true, requestTransactionsLoadLimit);
                }
                
                // Each optional reference is loaded only when its foreign key is set, which saves
                // a database round trip for profiles without a visa, main profile or company.
                if (res.VisaDataId.HasValue)
                {
                    Context.Entry(res)
                        .Reference(r => r.VisaData)
                        .Load(); 
                }

                if (res.MainProfileId.HasValue)
                {
                    Context.Entry(res)
                        .Reference(r => r.MainProfile)
                        .Load();
                }
                if (res.CompanyProfileId.HasValue)
                {
                    Context.Entry(res)
                        .Reference(r => r.CompanyProfile)
                        .Load();
                }

                // Custom field values are a collection, so they are loaded every time; none in the
                // database gives an empty collection.
                Context.Entry(res).Collection(i => i.CustomFieldValues).Load();

                // Also checks CompanyProfile itself, since the load above leaves it null when no
                // company row matches the id.
                if (res.CompanyProfileId.HasValue && res.CompanyProfile != null)
                {
                    Context.Entry(res.CompanyProfile)
                        .Collection(i => i.CustomFieldValues)
                        .Load();
                }

                // External ids are queried from their own set, keyed by GuestProfile's full type
                // name and this profile's id, and stored on the profile as a list.
                res.ExternalIds = Context.ExternalIds.Where(e => e.EntityType == (typeof(GuestProfile).FullName) && e.EntityId == res.Id).ToList();
            }

            return res;
        }
    }
}
