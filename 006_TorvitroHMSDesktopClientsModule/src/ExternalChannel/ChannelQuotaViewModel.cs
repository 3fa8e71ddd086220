/*
 * Presents one channel quota for editing: its active flag, booking horizon, external id and a
 * display name, plus two nested lists, booking sources and quota-rate links, that write straight
 * into the model's own lists. Adding a booking source needs a selected commission and a typed
 * external id, so changing either re-checks the add command. Choosing an Account fills
 * CompanyComissions either from the parent channel's company profile or through an async service
 * call, and then preselects the default commission. Both nested lists are built on first read and
 * cached; InvalidateRates drops the rate list so that it is rebuilt.
 */
namespace Torvitro.HMS.Desktop.ClientsModule.ExternalChannel
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using System.ServiceModel;

    using Torvitro.HMS.BL.Contracts;
    using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
    using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
    using Torvitro.HMS.Entities;
    using Torvitro.HMS.Entities.Channels;

    using Prism.Commands;

    using Quirco.Common.Infrastructure;
    using Quirco.Common.Infrastructure.Faults;
    using Quirco.Common.Infrastructure.Operations;
    using Quirco.Common.Mvvm;
    using Quirco.Common.Mvvm.Collections;
    using Quirco.Common.Mvvm.Commands;
    using Quirco.Common.Mvvm.ViewModels;
    using Quirco.Common.Mvvm.ViewModels.Attributes;

    using Quirco.SimpleLocalizer;

    public sealed class ChannelQuotaViewModel : ContextAwareViewModel<ChannelQuota>
    {
        /// <summary>
        /// Parent channel view model, used for the owning company profile (quota names, account
        /// match) and for the rate list that quota rates are built against.
        /// </summary>
        private readonly ChannelViewModel _channelViewModel;
        /// <summary>
        /// Shared by every ChannelBookingSourceViewModel created in BookingSources; filled in the
        /// constructor with the commissions of the existing booking sources.
        /// </summary>
        private readonly ModelMap _modelMap;
        /// <summary>
        /// Text typed for the next booking source; it is not part of the model.
        /// </summary>
        private string _newRecordBookingSourceExternalId;
        private NamedCommand _cmdAddBookingSource;
        private NestedObservableCollection<ChannelBookingSource, ChannelBookingSourceViewModel> _bookingSources;
        private CompanyProfileViewModel _account;
        private ClientsModuleAutoCompleteBoxRegistry _clientsModuleAutoCompleteBoxRegistry;
        private ObservableCollection<CompanyComissionViewModel> _companyComissions;
        private CompanyComissionViewModel _companyComission;
        private ManyToManyNestedCollection<ChannelQuotaRate, ChannelQuotaRateViewModel, ChannelRateViewModel>
            _channelQuotaRates;

        public ChannelQuotaViewModel(
            ClientsModuleViewModelContext viewModelContext,
            ChannelQuota model,
            ChannelViewModel channelViewModel)
            : base(viewModelContext)
        {
            _channelViewModel = channelViewModel;
            // Model must be set here, before the loop below reads Model.BookingSources.
            UpdateModel(model);

            _modelMap = new ModelMap();
            if (Model.BookingSources != null)
            {
                foreach (var source in Model.BookingSources)
                {
                    // Registers each existing source's commission with the map before any
                    // booking-source view model is created.
                    _modelMap.ResolveReference(source.CompanyComission);
                }
            }
        }

        public void UpdateCommands()
        {
            CmdAddBookingSource.RaiseCanExecuteChanged();
        }

        public bool IsActive
        {
            get { return Model.IsActive; }
            set
            {
                if (Model.IsActive == value)
                {
                    return;
                }

                Model.IsActive = value;
                OnPropertyChanged(() => IsActive);
            }
        }

        public int BookingHorizonDays
        {
            get { return Model.BookingHorizonDays; }
            set
            {
                if (Model.BookingHorizonDays == value)
                {
                    return;
                }

                Model.BookingHorizonDays = value;
                OnPropertyChanged(() => BookingHorizonDays);
            }
        }

        /// <summary>
        /// With no QuotaId the quota covers the whole property, so the text is the localized phrase
        /// plus the property code; otherwise it is the quota's name followed by its date range in
        /// parentheses.
        /// </summary>
        public string DisplayName
        {
            get
            {
                if (!Model.QuotaId.HasValue)
                {
                    return SimpleLocalizerMixin.Loc("The whole pool of rooms") + " "
                           + Dictionaries.Property
                               .Get(Model.PropertyId)
                               .Code;
                }

                // Single throws if the parent profile has no quota with this id, or more than one.
                var quota = _channelViewModel.CompanyProfileViewModel.Model.Quotas.Single(q => q.Id == Model.QuotaId);
                return string.Format("{0} ({1})", quota.Name, new DateRangeViewModel(quota.Range));
            }
        }

        public string ExternalQuotaId
        {
            get
            {
                return Model.ExternalId;
            }

            set
            {
                if (Model.ExternalId == value)
                {
                    return;
                }

                Model.ExternalId = value;
                OnPropertyChanged(() => ExternalQuotaId);
            }
        }

        public string NewRecordBookingSourceExternalId
        {
            get
            {
                return _newRecordBookingSourceExternalId;
            }

            set
            {
                if (_newRecordBookingSourceExternalId == value)
                {
                    return;
                }

                _newRecordBookingSourceExternalId = value;
                // Runs before the change notice so the add command's enabled state follows each
                // edit of the typed id.
                UpdateCommands();
                OnPropertyChanged(() => NewRecordBookingSourceExternalId);
            }
        }

        public NamedCommand CmdAddBookingSource
        {
            get
            {
                // Created on first read and reused afterwards, with a localized "Add new" label
                // and the add handler plus its can-execute check.
                return _cmdAddBookingSource
                       ?? (_cmdAddBookingSource =
                           new NamedCommand(
                               SimpleLocalizerMixin.Loc("Add new"),
                               new DelegateCommand(СmdAddBookingSource, CmdAddBookingSourceCanExecute))
                               .WithKind(CommandKind.Cancel));
            }
        }

        private bool CmdAddBookingSourceCanExecute()
        {
            // Enabled only when both are present; for example, with a commission selected but an
            // empty id the command is disabled.
            return CompanyComission != null && (!string.IsNullOrEmpty(NewRecordBookingSourceExternalId));
        }

        private void СmdAddBookingSource()
        {
            // Appends a new booking source through the collection, then copies the typed id, the
            // selected commission and the current Account onto it.
            ChannelBookingSourceViewModel service = BookingSources.AddNewItem(null);
            service.ExternalId = NewRecordBookingSourceExternalId;
            service.CompanyComission = CompanyComission;
            service.Account = Account;
        }

        [ChildViewModel]
        public NestedObservableCollection<ChannelBookingSource, ChannelBookingSourceViewModel> BookingSources
        {
            get
            {
                // Built once; the model list is created when null so that added items have a list
                // to write into.
                if (_bookingSources == null)
                {
                    if (Model.BookingSources == null)
                    {
                        Model.BookingSources = new List<ChannelBookingSource>();
                    }

                    // Each model item is wrapped with the shared _modelMap; the factory supplies
                    // an empty ChannelBookingSource for new rows.
                    _bookingSources = new NestedObservableCollection<ChannelBookingSource, ChannelBookingSourceViewModel>(
                        Model.BookingSources,
                        cc => new ChannelBookingSourceViewModel(ClientsModuleViewModelContext, cc, _modelMap),
                        () => new ChannelBookingSource());
                }

                return _bookingSources;
            }
        }

        /// <summary>
        /// Marked TrackInChangesAndErrorTracker = false; a selected account is not part of the
        /// quota model.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public CompanyProfileViewModel Account
        {
            get
            {
                return _account;
            }

            set
            {
                // Reference comparison: a different instance with the same Id still goes through
                // the branches below.
                if (ReferenceEquals(_account, value))
                {
                    return;
                }

                // When the chosen account is the parent channel's own company, the parent's
                // instance is stored instead of value and its loaded commissions are used with no
                // service call; a null list arrives as null and is treated as empty.
                if (value != null && value.Id == _channelViewModel.CompanyProfileViewModel.Id)
                {
                    _account = _channelViewModel.CompanyProfileViewModel;
                    OnUpdateComissionsComplete(_account.Model.CompanyComissions?.ToList());
                }
                else
                {
                    // Any other non-null account triggers a fetch; setting null leaves the current
                    // commissions and selection as they are.
                    _account = value;
                    if (_account != null)
                    {
                        UpdateSelectedCommision();
                    }
                }

                OnPropertyChanged(() => Account);
            }
        }

        public ClientsModuleAutoCompleteBoxRegistry ClientsModuleAutoCompleteBoxRegistry
            =>
            _clientsModuleAutoCompleteBoxRegistry
            ?? (_clientsModuleAutoCompleteBoxRegistry = new ClientsModuleAutoCompleteBoxRegistry(ClientsModuleViewModelContext));

        public ClientsModuleViewModelContext ClientsModuleViewModelContext => Context as ClientsModuleViewModelContext;

        private void UpdateSelectedCommision()
        {
            // Runs the async fetch for this account's id through the context's task manager,
            // sending the result to OnUpdateComissionsComplete and any exception to
            // OnUpdateComissionsError.
            Context.TaskManager.Execute(
                new Operation<List<CompanyComission>>(
                    SimpleLocalizerMixin.Loc("Getting a list of agent commissions"),
                    ClientsModuleViewModelContext.ClientService.GetAgentCompanyComissionsAsync(_account.Model.Id), true),
                OnUpdateComissionsComplete,
                OnUpdateComissionsError);
        }

        /// <summary>
        /// Created once and then only cleared and refilled, so bindings keep the same collection
        /// instance.
        /// </summary>
        public ObservableCollection<CompanyComissionViewModel> CompanyComissions => _companyComissions ?? (
            _companyComissions =
            new ObservableCollection<CompanyComissionViewModel>());

        /// <summary>
        /// Handles only a validation fault that carries commission lists; any other exception
        /// returns false.
        /// </summary>
        private bool OnUpdateComissionsError(Exception arg)
        {
            var exception = arg as FaultException<ValidationFault<List<CompanyComission>>>;
            if (exception != null)
            {
                // Takes the first entity list from the fault detail and updates, in place, each
                // shown commission whose model equals one of its entries.
                var companyComissions = exception.Detail.Entities.First();
                foreach (var companyComission in companyComissions)
                {
                    var ent = companyComission;
                    CompanyComissions.Where(cc => cc.Model.Equals(ent)).ToList().ForEach(cc => cc.UpdateModel(ent));
                }

                return true;
            }

            return false;
        }

        private void OnUpdateComissionsComplete(List<CompanyComission> companyComissions)
        {
            // Rebuilds the list from scratch; a null input leaves it empty.
            CompanyComissions.Clear();
            if (companyComissions != null)
            {
                foreach (var companyComission in companyComissions)
                {
                    CompanyComissions.Add(new CompanyComissionViewModel(ClientsModuleViewModelContext, companyComission));
                }
            }

            // Selects the first commission marked default, or null if none is; for example, if the
            // second and third are default, the second is chosen. The setter then refreshes the
            // add command.
            CompanyComission = CompanyComissions.FirstOrDefault(cc => cc.IsDefault);
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public CompanyComissionViewModel CompanyComission
        {
            get
            {
                return _companyComission;
            }

            set
            {
                // Reference check, so assigning the same instance does nothing.
                if (ReferenceEquals(_companyComission, value))
                {
                    return;
                }

                _companyComission = value;
                // Selecting or clearing a commission changes whether a booking source can be
                // added.
                UpdateCommands();
                OnPropertyChanged(() => CompanyComission);
            }
        }

        [ChildViewModel]
        public ManyToManyNestedCollection<ChannelQuotaRate, ChannelQuotaRateViewModel, ChannelRateViewModel> ChannelQuotaRates
        {
            get
            {
                // Built once from the parent channel's current Rates; InvalidateRates forces a
                // rebuild.
                if (_channelQuotaRates == null)
                {
                    if (Model.Rates == null)
                    {
                        // The model list is created when null because it is the store the
                        // collection writes links into.
                        Model.Rates = new List<ChannelQuotaRate>();
                    }

                    // Each parent rate can become a new ChannelQuotaRate tied to this quota
                    // (RateId, QuotaId, Quota); RateId is passed as each link's key, Model.Rates
                    // holds the existing links, and the last factory makes empty links.
                    _channelQuotaRates =
                        new ManyToManyNestedCollection<ChannelQuotaRate, ChannelQuotaRateViewModel, ChannelRateViewModel>(
                            _channelViewModel.Rates,
                            chrvm =>
                            new ChannelQuotaRateViewModel(
                                ClientsModuleViewModelContext,
                                new ChannelQuotaRate { Rate = chrvm.Model, RateId = chrvm.Model.Id, QuotaId = Model.Id, Quota = Model }),
                            proxy => proxy.Model.RateId,
                            Model.Rates,
                            cqr => new ChannelQuotaRateViewModel(ClientsModuleViewModelContext, cqr),
                            () => new ChannelQuotaRate());
                }

                return _channelQuotaRates;
            }
        }

        public void InvalidateRates()
        {
            // Drops the cached list so the next read rebuilds it against the parent's current
            // rates; the change notice makes bindings read it again.
            _channelQuotaRates = null;
            OnPropertyChanged(() => ChannelQuotaRates);
        }
    }
}
