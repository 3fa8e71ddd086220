/*
 * Loads, searches and looks up company profiles through Entity Framework on top of a shared
 * repository base. Filtered searches build one IQueryable step by step and return untracked
 * results. Loading a single profile by id attaches quotas, channels, the folio, custom field
 * values and external ids through separate queries on the same context. Folio loading and the
 * company's guest visits are handed to the folio and reservation repositories, which only the
 * injection constructor assigns.
 */
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.DAL.Repositories;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

using Unity;

using Quirco.Common.DAL;
using Quirco.Common.DAL.EF;
using Quirco.Common.DAL.Merging;
using Channels = Torvitro.HMS.Entities.Channels;

namespace Torvitro.HMS.DAL.EF.Repositories
{
#pragma warning disable SA1649 // File name must match first type name
	public class CompanyProfileRepository : TorvitroRepository<CompanyProfile>, ICompanyProfileRepository
#pragma warning restore SA1649 // File name must match first type name
	{
		private readonly IFolioRepository _folioRepository;
		private readonly IReservationRepository _reservationRepository;

		/// <summary>
		/// Unity uses this constructor when it resolves the repository, so resolved instances get
		/// both helper repositories.
		/// </summary>
		[InjectionConstructor]
		public CompanyProfileRepository(
			IUnitOfWork repositoryContext,
			IEntityMerger merger,
			IDbContextFactory contextFactory,
			IGenericNumberGenerator genericNumberGenerator,
			IFolioRepository folioRepository,
			IReservationRepository reservationRepository)
			: this(
			repositoryContext,
			merger,
			contextFactory,
			genericNumberGenerator)
		{
			_folioRepository = folioRepository;
			_reservationRepository = reservationRepository;
		}

		/// <summary>
		/// Leaves the folio and reservation repositories unassigned, so Get on a profile with a
		/// FolioId and GetCompanyClients rely on the other constructor.
		/// </summary>
		public CompanyProfileRepository(
			IUnitOfWork repositoryContext,
			IEntityMerger merger,
			IDbContextFactory contextFactory,
			IGenericNumberGenerator genericNumberGenerator)
			: base(
			repositoryContext,
			merger,
			contextFactory,
			genericNumberGenerator)
		{
		}

		public override IEnumerable<CompanyProfile> GetAll()
		{
			return Data.Include(d => d.ContactInfos).ToList();
		}

		/// <summary>
		/// Resolves the id by generic number first, then reloads through Get so the full graph is
		/// attached. Returns null when no profile matches; transactionCount is passed on to folio
		/// loading.
		/// </summary>
		public CompanyProfile GetByGenericNo(string genericNo, int? transactionCount)
		{
			var companyProfile = Data.FirstOrDefault(cp => cp.GenericNo == genericNo);

			if (companyProfile == null)
			{
				return null;
			}

			return Get(companyProfile.Id, transactionCount);
		}

		public List<CompanyProfile> GetByFilter(CompanyProfileFilter profileFilter)
		{
			IQueryable<CompanyProfile> query = Data;

			if (!string.IsNullOrEmpty(profileFilter.Query))
			{
				// The generic number is matched as a suffix, so a query of "15" finds "00015" but
				// not "00150".
				query = query.Where(d =>
					d.Name.Contains(profileFilter.Query) ||
					d.GenericNo.EndsWith(profileFilter.Query) ||
					d.NameOnFolio.Contains(profileFilter.Query) ||
					d.ContactInfos.Any(ci => ci.FullName.Contains(profileFilter.Query)));
			}

			if (profileFilter.ShowArchive == false)
			{
				query = query.Where(d => d.Status == ProfileStatus.Open.Code);
			}

			if (profileFilter.IsAgent || profileFilter.IsPayer || profileFilter.IsSeller)
			{
				// Role flags combine with OR: with IsAgent and IsPayer set, a profile that is
				// either an agent or a payer is kept.
				query = query.Where(
					cp => profileFilter.IsAgent && cp.IsAgent
						|| (profileFilter.IsSeller && cp.IsSeller)
						|| (profileFilter.IsPayer && cp.IsPayer));
			}

			if (!string.IsNullOrEmpty(profileFilter.Name))
			{
				query = query.Where(d => d.Name.Contains(profileFilter.Name));
			}

			if (profileFilter.TagIds != null && profileFilter.TagIds.Any())
			{
				// Tags are stored slash-delimited, so tag 7 becomes "/7/" and does not match a
				// stored "/17/".
				var likeTexts = profileFilter.TagIds.Select(tagId => "/" + tagId + "/");
				query = query.Where(gpr => likeTexts.Any(lt => gpr.SerializedTags.Contains(lt)));
			}

			if (!string.IsNullOrEmpty(profileFilter.INN))
			{
				// Matches the whole tax number or a prefix followed by a slash: "7700" keeps
				// "7700" and "7700/1" but not "77001".
				query = query.Where(d => d.TaxIdentificationNumber == profileFilter.INN ||
										 d.TaxIdentificationNumber.StartsWith(profileFilter.INN + "/"));
			}

			if (!string.IsNullOrEmpty(profileFilter.KPP))
			{

				// Unlike the tax number filter, profiles with no KPP also pass.
				query = query.Where(d => d.Kpp == profileFilter.KPP || d.Kpp.StartsWith(profileFilter.KPP +
					"/") || string.IsNullOrEmpty(d.Kpp));
			}

			if (profileFilter.RecordCount.HasValue)
			{
				// The limit applies after every filter above has narrowed the query.
				query = query.Take(profileFilter.RecordCount.Value);
			}

			if (profileFilter.WithCustomFields)
			{
				query = query.Include(d => d.CustomFieldValues);
			}

			if (profileFilter.WithComissions)
			{
				query = query.Include(d => d.CompanyComissions);
			}

			// Results are not tracked by the context, so edits to them are not saved through it.
			return query.Include(d => d.ContactInfos).Include(d => d.Folio).AsNoTracking().ToList();
		}

		public override CompanyProfile Get(long id)
		{
			return Get(id, null);
		}

		public CompanyProfile Get(long id, int? transactionCount)
		{
			// First throws when no profile has this id, unlike GetCompanyById, which returns null.
			var res = Data.Include(a => a.ContactInfos).Include(a => a.CompanyComissions).First(r => r.Id == id);
			// Quotas and channels are loaded by foreign key in separate queries rather than as
			// includes on the profile query.
			res.Quotas = Context.Set<Quota>().Include("QuotaItems.ServiceItemVariants").Include("QuotaItems.Packages").Include(q => q.CompanyProfile).Where(q => q.CompanyProfileId == res.Id).ToList();
			res.Channels =
				Context.Set<Channels.Channel>()
					   .Where(ch => ch.CompanyProfileId == res.Id)
					   .Include("Quotas.Rates")
					   .Include("Rates.Rates")
					   .Include(ch => ch.OnlinePaymentCompany)
					   .Include(ch => ch.RoomTypes)
					   .Include(ch => ch.ServiceItemVariants)
					   .Include("Quotas.BookingSources.CompanyComission.CompanyProfile")
					   .ToList();
			if (res.FolioId.HasValue)
			{
				res.Folio = _folioRepository.Get(res.FolioId.Value, true, transactionCount);
			}

			// Explicitly loads the custom field values into the tracked profile.
			Context.Entry(res).Collection(i => i.CustomFieldValues).Load();
			// External ids are linked by the entity type's full name plus the profile id, not by a
			// foreign key.
			res.ExternalIds =
				((TorvitroContext)Context).ExternalIds.Where(
					e => e.EntityType == typeof(CompanyProfile).FullName && e.EntityId == res.Id).
				ToList();
			return res;
		}

		public List<GuestVisitDto> GetCompanyClients(long id)
		{
			var validStatuses = new[]
			{
				(string)ReservationStatus.Reservation, (string)ReservationStatus.InHouse, (string)ReservationStatus.TemporaryOut,
				(string)ReservationStatus.Out
			};

			// The query stays unexecuted and is handed to the reservation repository; it matches
			// reservations where the company books, pays or acts as an agent.
			var reservationsIds =
				Context.Set<Reservation>()
					.Where(
						a =>
						validStatuses.Contains(a.Status) &&
						(a.CompanyProfileId == id || a.PayingCompanyProfileId == id || a.ReservationAgents.Any(ag => ag.AccountId == id)));

			return _reservationRepository.GetGuestVisitInformation(reservationsIds).ToList();
		}

		public long? GetCompanyProfileIdByCustomField(CustomFieldType fieldType, CustomFieldValue val)
		{
			// Compares the value column that fits the field type, falling back to StringValue, and
			// returns the first matching profile id or null.
			switch (fieldType)
			{
				case CustomFieldType.SingleSelectText:
				case CustomFieldType.MultiSelectText:
				case CustomFieldType.MultiSelectWithPrices:
					return
						Data.Where(p => p.CustomFieldValues.Any(cf => cf.CustomFieldId == val.CustomFieldId && cf.NumberValue == val.NumberValue)).Select(d => (long?)d.Id).FirstOrDefault();
				case CustomFieldType.DateBased:
				case CustomFieldType.Period:
					return
						Data.Where(
							p => p.CustomFieldValues.Any(cf => cf.CustomFieldId == val.CustomFieldId && cf.DateTimeValue == val.DateTimeValue))
							.Select(d => (long?)d.Id)
							.FirstOrDefault();
				case CustomFieldType.Logical:
					return
						Data.Where(p => p.CustomFieldValues.Any(cf => cf.CustomFieldId == val.CustomFieldId && cf.BoolValue == val.BoolValue))
							.Select(d => (long?)d.Id)
							.FirstOrDefault();
				default:
					return
						Data.Where(p => p.CustomFieldValues.Any(cf => cf.CustomFieldId == val.CustomFieldId && cf.StringValue == val.StringValue))
							.Select(d => (long?)d.Id)
							.FirstOrDefault();
			}
		}

		public CompanyProfile GetCompanyById(long id)
		{
			// Find returns an already tracked entity without a query when one exists and loads no
			// related collections.
			return Data.Find(id);
		}
	}
}
