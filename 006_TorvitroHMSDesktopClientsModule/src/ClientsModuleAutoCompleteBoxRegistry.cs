/*
 * Supplies the clients module's lookup boxes with lazily created AutoCompleteBoxItemsViewModel
 * instances, each wired to a search for rooms, guest profiles, company profiles, contracts or
 * folios. Each instance gets the context's TaskManager and a function that turns the typed text
 * into a labelled Operation wrapping an unstarted Task. Most also get a converter that wraps each
 * result entity in its own view model. The searches read the shared context and the two filter
 * predicates when they run, not when the lookup is built, so the setters can be called before or
 * after a lookup property is first read.
 */
using System;
using System.Collections;
using System.Linq;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Clients;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Common.Booking.Shared;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.WPF.Behaviours;
using Quirco.Common.Mvvm.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Shared;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.ClientsModule
{
    public class ClientsModuleAutoCompleteBoxRegistry : ViewModel
    {
        /// <summary>
        /// Source of the task manager, dictionaries, services and current property used by every
        /// search below; set once by the constructor.
        /// </summary>
        private readonly ClientsModuleViewModelContext _context;
        /// <summary>
        /// Record cap passed to the guest, company and contract searches; the folio searches use
        /// their own limit of 15.
        /// </summary>
        private const int MaximumRecordCount = 20;

        private AutoCompleteBoxItemsViewModel _accountAutoCompleteBoxItemsViewModel;
        private AutoCompleteBoxItemsViewModel _companyProfileAutoCompleteBoxItemsViewModel; 
        private AutoCompleteBoxItemsViewModel _guestFullNameAutoCompleteBoxItemsViewModel;
        /// <summary>
        /// Applied to guest profiles after the service returns them; the default keeps every
        /// profile.
        /// </summary>
        private Func<GuestProfile, bool> _guestProfileFilterPredicate = m => true;
        private AutoCompleteBoxItemsViewModel _payingCompanyProfileAutoCompleteBoxItemsViewModel;
        private AutoCompleteBoxItemsViewModel _companyQuotas;
        /// <summary>
        /// Applied to contracts after the service returns them; the default keeps every contract.
        /// </summary>
        private Func<Quota, bool> _quotaFilterPredicate = m => true;
        private AutoCompleteBoxItemsViewModel _roomAutoCompleteBoxItemsViewModel;
        /// <summary>
        /// Backing field for SelectedCompany only.
        /// </summary>
        private object _editValue;
        private AutoCompleteBoxItemsViewModel _bookingFolioLookupItemsViewModel;
        private AutoCompleteBoxItemsViewModel _groupBookingFolioLookupItemsViewModel;

        public ClientsModuleAutoCompleteBoxRegistry(ClientsModuleViewModelContext context) : base()
        {
            // Only stores the context; no lookup is built until its property is first read.
            _context = context;
        }

        /// <summary>
        /// Replaces the guest filter; the guest search reads this field on each run, so the new
        /// predicate affects the next search even if GuestFullNameAutoCompleteBoxItemsViewModel was
        /// already created.
        /// </summary>
        public void SetGuestProfileFilterPredicate(Func<GuestProfile, bool> guestProfileFilterPredicate)
        {
            _guestProfileFilterPredicate = guestProfileFilterPredicate;
        }

        /// <summary>
        /// As with guests, the contract search reads this field on each run, so the new predicate
        /// applies from the next search on.
        /// </summary>
        public void SetQuotaFilterPredicate(Func<Quota, bool> predicate)
        {
            _quotaFilterPredicate = predicate;
        }


        public AutoCompleteBoxItemsViewModel RoomAutoCompleteBoxItemsViewModel
        {
            get
            {
                // Room search runs locally: it takes all active rooms from the dictionaries and
                // keeps those whose Code contains the typed text, both lowered, so "a1" matches
                // "A101". No record cap applies here, and MinLettersToSearch is 2.
                return _roomAutoCompleteBoxItemsViewModel ?? (_roomAutoCompleteBoxItemsViewModel = new AutoCompleteBoxItemsViewModel(
                    _context.TaskManager,
                    room => new Operation<IEnumerable>(
                        "Load rooms".Loc(),
                        new System.Threading.Tasks.Task<IEnumerable>(
                            () => _context.Dictionaries.Room.GetAllActive()
                                .Where(r => r.Code.ToLowerInvariant().Contains(room.ToLowerInvariant()))
                            ))
                    ) { MinLettersToSearch = 2 });
            }
        }

        public AutoCompleteBoxItemsViewModel GuestFullNameAutoCompleteBoxItemsViewModel
        {
            get
            {
                // Asks the client service for at most 20 guest profiles matching the text without
                // fuzzy search, blocking on Result inside the task. It then drops profiles the
                // predicate rejects, so with 20 returned and 3 rejected the box shows 17. The
                // converter keeps only GuestProfile items and wraps each in a
                // GuestProfileViewModel.
                return _guestFullNameAutoCompleteBoxItemsViewModel ?? (_guestFullNameAutoCompleteBoxItemsViewModel
                     = new AutoCompleteBoxItemsViewModel(
                         _context.TaskManager,
                         guestFullName => new Operation<IEnumerable>("Load guest profiles".Loc(),
                                             new System.Threading.Tasks.Task<IEnumerable>(() =>
                                                 _context.ClientService.GetGuestProfilesByFilterAsync(
                                                     new GuestProfileFilter
                                                     {
                                                         Query = guestFullName,
                                                         Limit = MaximumRecordCount,
                                                         FuzzySearch = false
                                                     }).Result.Where(p => _guestProfileFilterPredicate(p)))), false,
                         false,
                         models => models.OfType<GuestProfile>().Select(gp => new GuestProfileViewModel(_context, gp, false))));
            }
        }

        /// <summary>
        /// Plain field-backed property; setting it raises no property-change notification.
        /// </summary>
        public object SelectedCompany
        {
            get { return _editValue; }
            set { _editValue = value; }
        }

        public AutoCompleteBoxItemsViewModel AccountAutoCompleteBoxItemsViewModel
        {
            get
            {
                // Agent lookup: company search restricted with IsAgent and capped at 20, with
                // MinLettersToSearch of 2 where the general company lookup uses 0.
                return _accountAutoCompleteBoxItemsViewModel ?? (_accountAutoCompleteBoxItemsViewModel = 
                    new AutoCompleteBoxItemsViewModel(
                        _context.TaskManager,
                        companyProfileName => new Operation<IEnumerable>("Loading company profiles".Loc(),
                                            new System.Threading.Tasks.Task<IEnumerable>(
                                                () => _context.ClientService.GetCompanyProfilesAsync(
                                                    new CompanyProfileFilter
                                                    {
                                                        Query = companyProfileName,
                                                        IsAgent = true,
                                                        RecordCount = MaximumRecordCount
                                                    }).Result)), true,
                        true,
                        models => models.OfType<CompanyProfile>().Select(cp => new CompanyProfileViewModel(_context, cp)))
                        { MinLettersToSearch = 2 });
            }
        }

        public AutoCompleteBoxItemsViewModel CompanyProfileAutoCompleteBoxItemsViewModel
        {
            get
            {
                // General company lookup: the same search as the agent lookup but with no role
                // flag, and MinLettersToSearch of 0.
                return _companyProfileAutoCompleteBoxItemsViewModel ?? (_companyProfileAutoCompleteBoxItemsViewModel =
                    new AutoCompleteBoxItemsViewModel(
                        _context.TaskManager,
                        companyProfileName => new Operation<IEnumerable>("Loading company profiles".Loc(),
                                            new System.Threading.Tasks.Task<IEnumerable>(
                                                () => _context.ClientService.GetCompanyProfilesAsync(
                                                    new CompanyProfileFilter
                                                    {
                                                        Query = companyProfileName,
                                                        RecordCount = MaximumRecordCount
                                                    }).Result)), true,
                        true,
                        models => models.OfType<CompanyProfile>().Select(cp => new CompanyProfileViewModel(_context, cp)))
                        { MinLettersToSearch = 0 });
            }
        }

        public AutoCompleteBoxItemsViewModel PayingCompanyProfileAutoCompleteBoxItemsViewModel
        {
            get
            {
                // Payer lookup: company search with IsPayer and WithComissions set, capped at 20,
                // MinLettersToSearch 0.
                return _payingCompanyProfileAutoCompleteBoxItemsViewModel ??
                    (_payingCompanyProfileAutoCompleteBoxItemsViewModel = new AutoCompleteBoxItemsViewModel(
                        _context.TaskManager,
                        companyProfileName => new Operation<IEnumerable>("Loading AR profiles".Loc(),
                                            new System.Threading.Tasks.Task<IEnumerable>(() => _context.ClientService.GetCompanyProfilesAsync(
                                                                                                                                             new CompanyProfileFilter
                                                                                                                                             {
                                                                                                                                                 Query = companyProfileName,
                                                                                                                                                 IsPayer = true,
                                                                                                                                                 RecordCount = MaximumRecordCount,
                                                                                                                                                 WithComissions = true
                                                                                                                                             }).Result)), true, true, models => models.OfType<CompanyProfile>().Select(cp => new CompanyProfileViewModel(_context, cp)))
                        { MinLettersToSearch = 0 });
            }
        }

        public AutoCompleteBoxItemsViewModel CompanyQuotas
        {
            get
            {
                // Contract lookup for the current property. Each search reads CurrentProperty
                // anew, so its Id and the date range follow a property or date change. That range
                // runs from the property's current date to two years later. Results pass through
                // the quota predicate and are wrapped in QuotaSimpleViewModel.
                return _companyQuotas = _companyQuotas ?? 
                    (_companyQuotas = new AutoCompleteBoxItemsViewModel(
                        _context.TaskManager,
                        quotaName => new Operation<IEnumerable>("Loading contracts".Loc(),
                                            new System.Threading.Tasks.Task<IEnumerable>(() => _context.ClientService.GetCompanyQuotasAsync(
                                                                                                                                             new QuotaFilter
                                                                                                                                             {
                                                                                                                                                 PropertyId = _context.CurrentProperty.Id,
                                                                                                                                                 Query = quotaName,
                                                                                                                                                 RecordCount = MaximumRecordCount,
                                                                                                                                                 DateRange = new DateRange(_context.CurrentProperty.CurrentDate, _context.CurrentProperty.CurrentDate.AddYears(2))
                                                                                                                                             }).Result.Where(p => _quotaFilterPredicate(p)))), true, true, models => models.OfType<Quota>().Select(cp => new QuotaSimpleViewModel(cp))));
            }
        }

        public AutoCompleteBoxItemsViewModel BookingFolioLookupItemsViewModel
        {
            get
            {
                // Booking folio lookup: the search comes from BookingFolioLookupOperationBuilder
                // and results are wrapped as FolioInfoViewModel, with MinLettersToSearch 3.
                return _bookingFolioLookupItemsViewModel ?? (_bookingFolioLookupItemsViewModel
                     = new AutoCompleteBoxItemsViewModel(
                         _context.TaskManager,
                         BookingFolioLookupOperationBuilder,
                        true,
                        true,
                        models => models.OfType<FolioInfo>().Select(a => new FolioInfoViewModel(a, _context))) { MinLettersToSearch = 3 });
            }
        }

        /// <summary>
        /// Builds the filter once per typed text and captures it in the task, asking for at most 15
        /// booking folios; IncludeClosed is left unset, unlike the group search.
        /// </summary>
        private Operation<IEnumerable> BookingFolioLookupOperationBuilder(string arg)
        {
            var filter = new SearchFolioFilter { Query = arg, MaxRows = 15, FolioType = FolioType.bookingFolio };
            return new Operation<IEnumerable>("Поиск связанных счетов...",
                new System.Threading.Tasks.Task<IEnumerable>(() => _context.FolioService.SearchFoliosAsync(filter).Result));
        }

        public AutoCompleteBoxItemsViewModel GroupBookingFolioLookupItemsViewModel
        {
            get
            {
                // Same construction as the booking folio lookup, but searches through
                // GroupBookingFolioLookupOperationBuilder.
                return _groupBookingFolioLookupItemsViewModel ?? (_groupBookingFolioLookupItemsViewModel = new AutoCompleteBoxItemsViewModel(
                         _context.TaskManager,
                         GroupBookingFolioLookupOperationBuilder,
                        true,
                        true,
                        models => models.OfType<FolioInfo>().Select(a => new FolioInfoViewModel(a, _context))) { MinLettersToSearch = 3 });
            }
        }

        private Operation<IEnumerable> GroupBookingFolioLookupOperationBuilder(string arg)
        {
            // Differs from the booking folio filter only in FolioType and in setting
            // IncludeClosed.
            var filter = new SearchFolioFilter
            {
                Query = arg,
                MaxRows = 15,
                FolioType = FolioType.groupFolio,
                IncludeClosed = true
            };
            return new Operation<IEnumerable>("Поиск связанных счетов...",
                new System.Threading.Tasks.Task<IEnumerable>(() => _context.FolioService.SearchFoliosAsync(filter).Result));
        }
    }
}
