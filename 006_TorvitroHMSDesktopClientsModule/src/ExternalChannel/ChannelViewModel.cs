/*
 * Exposes a Channel entity and its child mapping lists for editing, and runs the channel's service
 * operations. Scalar properties write straight into the model and raise change notifications.
 * Child collections are built on first read around the model's own lists, so rows added or removed
 * here end up in the entity. Selections and typed external ids decide when the add commands are
 * enabled. The service commands and the description lookup hand work to the context's task
 * manager, and results come back through callbacks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Channels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Prism.Commands;
using Quirco.Common.Entities.Security;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.ClientsModule.ExternalChannel
{
    public sealed class ChannelViewModel : ContextAwareViewModel<Channel>
    {
        /// <summary>
        /// Supplied by the constructor and only ever read back through CompanyProfileViewModel.
        /// </summary>
        private readonly CompanyProfileViewModel _companyProfileViewModel;

        /// <summary>
        /// These collections stay null until their properties are first read, and each is then
        /// built over the matching model list.
        /// </summary>
        private NestedObservableCollection<ChannelQuota, ChannelQuotaViewModel> _quotas;
        private NestedObservableCollection<ChannelRate, ChannelRateViewModel> _rates;
        private NestedObservableCollection<ChannelRoomType, ChannelRoomTypeViewModel> _roomTypes;
        private NestedObservableCollection<ChannelServiceItemVariant, ChannelServiceItemVariantViewModel>
            _serviceItemVariants;

        /// <summary>
        /// Selection and input state for the add-rate and add-variant forms; none of it is stored
        /// on the model until a command copies it into a new row.
        /// </summary>
        private ServiceItemViewModel _selectedServiceItem;
        private ServiceItemVariantViewModel _selectedServiceItemVariant;
        private RateViewModel _selectedRate;
        private PackageViewModel _selectedPackage;
        private string _newRecordServiceItemVariantExternalId;
        private string _newRecordRateExternalId;
        private NamedCommand _cmdAddServiceItemVariant;
        private CompanyProfileViewModel _onlinePaymentCompany;
        private ClientsModuleAutoCompleteBoxRegistry _clientsModuleAutoCompleteBoxRegistry;
        private NamedCommand _cmdAddRate;
        private ChannelQuotaViewModel _selectedQuota;
        private NamedCommand _cmdCheckReservations;
        private NamedCommand _cmdUpdateAvailability;
        private NamedCommand _cmdUpdateRates;
        private NamedCommand _cmdSetupDirectMapping;

        /// <summary>
        /// Hides the base Context with a typed view. The constructor only accepts a
        /// ClientsModuleViewModelContext and passes it to the base, so the cast matches what was
        /// stored.
        /// </summary>
        private new ClientsModuleViewModelContext Context => (ClientsModuleViewModelContext) base.Context;

        public ChannelViewModel(Channel model, ClientsModuleViewModelContext context,
            CompanyProfileViewModel companyProfileViewModel)
            : base(context)
        {
            _companyProfileViewModel = companyProfileViewModel;
            // The company profile is assigned before the model is bound.
            this.UpdateModel(model);
        }

        public CompanyProfileViewModel CompanyProfileViewModel => _companyProfileViewModel;

        public ClientsModuleViewModelContext ClientsModuleViewModelContext => Context;

        public string TypeName
        {
            get { return Model.TypeName; }
            set
            {
                // The equality guard skips the write and the notification when the value has not
                // changed.
                if (Model.TypeName == value)
                {
                    return;
                }

                Model.TypeName = value;
                OnPropertyChanged(nameof(TypeName));
            }
        }

        public string Name
        {
            get { return Model.Name; }
            set
            {
                if (Model.Name == value)
                {
                    return;
                }

                Model.Name = value;
                OnPropertyChanged(nameof(Name));
            }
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
                OnPropertyChanged(nameof(IsActive));
            }
        }

        public string Url
        {
            get { return Model.Url; }
            set
            {
                // Empty input is stored as null, so a cleared text box leaves the model field null
                // rather than "". There is no equality guard here, so every set raises a
                // notification.
                if (string.IsNullOrEmpty(value))
                {
                    value = null;
                }

                Model.Url = value;
                OnPropertyChanged(nameof(Url));
            }
        }

        public string HotelCode
        {
            get { return Model.HotelCode; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = null;
                }

                Model.HotelCode = value;
                OnPropertyChanged(nameof(HotelCode));
            }
        }

        public string UserName
        {
            get { return Model.UserName; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = null;
                }

                Model.UserName = value;
                OnPropertyChanged(nameof(UserName));
            }
        }

        public string Password
        {
            get { return Model.Password; }
            set
            {
                if (string.IsNullOrEmpty(value))
                {
                    value = null;
                }

                Model.Password = value;
                OnPropertyChanged(nameof(Password));
            }
        }

        public TransactionCodeViewModel DepositTransactionCode
        {
            // Resolves the stored id through the transaction code dictionary on every read.
            get { return Dictionaries.TransactionCode.Get(Model.DepositTransactionCodeId); }
            set
            {
                // The early return only applies to a non-null value with the same id. Assigning
                // null always clears the id and raises a notification.
                if (value != null && value.Id == Model.DepositTransactionCodeId)
                {
                    return;
                }

                Model.DepositTransactionCodeId = value?.Model.Id;
                OnPropertyChanged(nameof(DepositTransactionCode));
            }
        }

        public TransactionCodeViewModel DirectBillTransactionCode
        {
            get { return Dictionaries.TransactionCode.Get(Model.DirectBillTransactionCodeId); }
            set
            {
                if (value != null && value.Id == Model.DirectBillTransactionCodeId)
                {
                    return;
                }

                Model.DirectBillTransactionCodeId = value?.Model.Id;
                OnPropertyChanged(nameof(DirectBillTransactionCode));
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ServiceItemViewModel SelectedServiceItem
        {
            get { return _selectedServiceItem; }
            set
            {
                if (_selectedServiceItem == value)
                {
                    return;
                }

                _selectedServiceItem = value;
                OnPropertyChanged(nameof(SelectedServiceItem));
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ServiceItemVariantViewModel SelectedServiceItemVariant
        {
            get { return _selectedServiceItemVariant; }
            set
            {
                if (_selectedServiceItemVariant == value)
                {
                    return;
                }

                _selectedServiceItemVariant = value;
                // CmdAddServiceItemVariantCanExecute reads this selection, so both add commands
                // are asked to re-query their state.
                InvalidateCommands();
                OnPropertyChanged(nameof(SelectedServiceItemVariant));
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public RateViewModel SelectedRate
        {
            get { return _selectedRate; }
            set
            {
                if (_selectedRate == value)
                {
                    return;
                }

                // CmdAddChannelRateCanExecute requires a selected rate, so the commands are
                // re-queried.
                _selectedRate = value;
                InvalidateCommands();
                OnPropertyChanged(nameof(SelectedRate));
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public PackageViewModel SelectedPackage
        {
            get { return _selectedPackage; }
            set
            {
                if (_selectedPackage == value)
                {
                    return;
                }

                // The package is optional: CmdAddChannelRate copies it into the new row even when
                // it is null.
                _selectedPackage = value;
                InvalidateCommands();
                OnPropertyChanged(nameof(SelectedPackage));
            }
        }

        public string NewRecordServiceItemVariantExternalId
        {
            get { return _newRecordServiceItemVariantExternalId; }
            set
            {
                if (_newRecordServiceItemVariantExternalId == value)
                {
                    return;
                }

                _newRecordServiceItemVariantExternalId = value;
                InvalidateCommands();
                OnPropertyChanged(nameof(NewRecordServiceItemVariantExternalId));
            }
        }

        public string NewRecordRateExternalId
        {
            get { return _newRecordRateExternalId; }
            set
            {
                if (_newRecordRateExternalId == value)
                {
                    return;
                }

                _newRecordRateExternalId = value;
                InvalidateCommands();
                OnPropertyChanged(nameof(NewRecordRateExternalId));
            }
        }

        /// <summary>
        /// Reading the two command properties here also creates the commands if they have not been
        /// built yet.
        /// </summary>
        private void InvalidateCommands()
        {
            CmdAddRate.RaiseCanExecuteChanged();
            CmdAddServiceItemVariant.RaiseCanExecuteChanged();
        }

        public NamedCommand CmdAddServiceItemVariant
        {
            get
            {
                // Created once on first read and cached, so the same instance is handed to every
                // binding.
                return _cmdAddServiceItemVariant ??
                       (_cmdAddServiceItemVariant =
                           new NamedCommand("Add new".Loc(), new DelegateCommand(CmdAddServiceItemVariantExecute,
                               CmdAddServiceItemVariantCanExecute)).WithKind(CommandKind.Add));
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public CompanyProfileViewModel OnlinePaymentCompany
        {
            get
            {
                // Returns null whenever the model has no payment company. Otherwise a wrapper is
                // built on first read and reused while the model's company stays non-null.
                return Model.OnlinePaymentCompany == null
                    ? null
                    : _onlinePaymentCompany ??
                      (_onlinePaymentCompany =
                          new CompanyProfileViewModel(ClientsModuleViewModelContext, Model.OnlinePaymentCompany, false));
            }
            set
            {
                if (_onlinePaymentCompany == value)
                {
                    return;
                }

                // The cached wrapper, the foreign key and the navigation property are all updated
                // together. A null value clears all three.
                _onlinePaymentCompany = value;
                Model.OnlinePaymentCompanyId = value?.Id;
                Model.OnlinePaymentCompany = value?.Model;
                OnPropertyChanged(nameof(OnlinePaymentCompany));
            }
        }

        public ClientsModuleAutoCompleteBoxRegistry ClientsModuleAutoCompleteBoxRegistry =>
            _clientsModuleAutoCompleteBoxRegistry ??
            (_clientsModuleAutoCompleteBoxRegistry = new ClientsModuleAutoCompleteBoxRegistry(ClientsModuleViewModelContext));

        private bool CmdAddServiceItemVariantCanExecute()
        {
            // The command is enabled only with a selected variant and a non-empty external id; for
            // example, a selected variant with an id of "" stays disabled.
            return SelectedServiceItemVariant != null && !string.IsNullOrEmpty(NewRecordServiceItemVariantExternalId);
        }

        private void CmdAddServiceItemVariantExecute()
        {
            // AddNewItem appends a row to the variants collection, and the row is then filled from
            // the form input. The input fields are not cleared afterwards.
            var newItem = ServiceItemVariants.AddNewItem();
            newItem.ExternalId = NewRecordServiceItemVariantExternalId;
            newItem.ServiceItemVariantId = SelectedServiceItemVariant.Id;
        }

        public NamedCommand CmdAddRate
        {
            get
            {
                return _cmdAddRate ??
                       (_cmdAddRate =
                           new NamedCommand("Add new".Loc(),
                               new DelegateCommand(CmdAddChannelRate,
                                   CmdAddChannelRateCanExecute)).WithKind(CommandKind.Add));
            }
        }

        private bool CmdAddChannelRateCanExecute()
        {
            return SelectedRate != null && !string.IsNullOrEmpty(NewRecordRateExternalId);
        }

        private void CmdAddChannelRate()
        {
            // The new row takes the typed external rate code, the selected rate and the optional
            // selected package.
            var chr = Rates.AddNewItem();
            chr.ExternalRateCode = NewRecordRateExternalId;
            chr.Rate = SelectedRate;
            chr.Package = SelectedPackage;
            // Every quota is told to refresh its rates so it can see the row just added.
            foreach (var q in Quotas)
            {
                q.InvalidateRates();
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ChannelQuotaViewModel SelectedQuota
        {
            get { return _selectedQuota; }
            set
            {
                if (_selectedQuota == value)
                {
                    return;
                }

                _selectedQuota = value;
                OnPropertyChanged(nameof(SelectedQuota));
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<ChannelServiceItemVariant, ChannelServiceItemVariantViewModel>
            ServiceItemVariants
        {
            get
            {
                // A missing model list is created first, so the collection wraps the list the
                // entity actually holds.
                if (_serviceItemVariants == null)
                {
                    if (Model.ServiceItemVariants == null)
                    {
                        Model.ServiceItemVariants = new List<ChannelServiceItemVariant>();
                    }

                    _serviceItemVariants =
                        new NestedObservableCollection<ChannelServiceItemVariant, ChannelServiceItemVariantViewModel>(
                            Model.ServiceItemVariants,
                            cc => new ChannelServiceItemVariantViewModel(ClientsModuleViewModelContext, cc),
                            () => new ChannelServiceItemVariant());
                }
                return _serviceItemVariants;
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<ChannelQuota, ChannelQuotaViewModel> Quotas
        {
            get
            {
                if (_quotas == null)
                {
                    if (Model.Quotas == null)
                    {
                        Model.Quotas = new List<ChannelQuota>();
                    }

                    _quotas = new NestedObservableCollection<ChannelQuota, ChannelQuotaViewModel>(Model.Quotas,
                        cc => new ChannelQuotaViewModel(ClientsModuleViewModelContext, cc, this),
                        () => new ChannelQuota());
                    // When the collection is first built, the first quota is preselected, or
                    // nothing is selected if there are no quotas.
                    SelectedQuota = _quotas.FirstOrDefault();
                }
                return _quotas;
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<ChannelRate, ChannelRateViewModel> Rates
        {
            get
            {
                if (_rates == null)
                {
                    if (Model.Rates == null)
                    {
                        Model.Rates = new List<ChannelRate>();
                    }

                    // Rates gets its own delete command so that removal can be blocked while the
                    // rate is still in use.
                    _rates =
                        new NestedObservableCollection<ChannelRate, ChannelRateViewModel>(Model.Rates,
                            cc => new ChannelRateViewModel(ClientsModuleViewModelContext, cc),
                            () => new ChannelRate())
                        {
                            CmdDeleteItem = new DelegateCommand<ChannelRateViewModel>(CmdDeleteItemExecute,
                                CmdDeleteItemCanExecute)
                        };
                }
                return _rates;
            }
        }

        private bool CmdDeleteItemCanExecute(ChannelRateViewModel arg)
        {
            // A rate cannot be deleted while any quota has a quota rate whose model equals this
            // rate's model. For example, if quota A references rate R, delete stays disabled for
            // R. Evaluating this also builds Quotas if it has not been read yet.
            return arg != null &&
                   !Quotas.Any(
                       q =>
                           q.ChannelQuotaRates.Any(
                               cqr =>
                                   cqr.ChannelRateViewModel.Model.Equals(arg.Model)));
        }

        private void CmdDeleteItemExecute(ChannelRateViewModel obj)
        {
            // The field is non-null here because this command only exists once the Rates getter
            // has built the collection.
            _rates.Remove(obj);
        }

        [ChildViewModel]
        public NestedObservableCollection<ChannelRoomType, ChannelRoomTypeViewModel> RoomTypes
        {
            get
            {
                if (_roomTypes == null)
                {
                    if (Model.RoomTypes == null)
                    {
                        Model.RoomTypes = new List<ChannelRoomType>();
                    }

                    _roomTypes = new NestedObservableCollection<ChannelRoomType, ChannelRoomTypeViewModel>(Model.RoomTypes,
                        cc => new ChannelRoomTypeViewModel(ClientsModuleViewModelContext, cc),
                        () => new ChannelRoomType());
                }
                return _roomTypes;
            }
        }

        public NamedCommand CmdCheckReservations
        {
            get
            {
                return _cmdCheckReservations ??
                       (_cmdCheckReservations =
                           new NamedCommand("Check for new reservations".Loc(), new DelegateCommand(CmdCheckReservationsExecute)));
            }
        }

        public NamedCommand CmdUpdateAvailability
        {
            get
            {
                return _cmdUpdateAvailability ??
                       (_cmdUpdateAvailability = new NamedCommand("Update availability".Loc(),
                           new DelegateCommand(CmdUpdateAvailabilityExecute,
                               CmdUpdateAvailabilityCanExecute)));
            }
        }

        private void CmdUpdateAvailabilityExecute()
        {
            // Passes the channel's Model.Id to the service, which is why the command is disabled
            // for a new channel.
            Context.TaskManager.Execute(new Operation("Updating availability in the channel".Loc(), Context.ChannelService.UpdateAvailabilityForChannelAsync(Model.Id), true));
        }

        private bool CmdUpdateAvailabilityCanExecute()
        {
            // Enabled only when the model is not new. This is checked when the command re-queries,
            // and nothing in this class re-raises it after a save.
            return !Model.IsNew;
        }

        private void CmdCheckReservationsExecute()
        {
            // This service call takes no channel id, and the command has no can-execute check.
            Context.TaskManager.Execute(new Operation("Checking for new reservations".Loc(), Context.ChannelService.CheckForNewReservationsAsync(), true));
        }

        public NamedCommand CmdUpdateRates
        {
            get
            {
                return _cmdUpdateRates ??
                       (_cmdUpdateRates = new NamedCommand("Refresh rates".Loc(), new DelegateCommand(CmdUpdateAvailabilityRates, CmdUpdateRatesCanExecute)));
            }
        }

        public NamedCommand CmdSetupDirectMapping
        {
            get
            {
                // Execution requires the external channel edit permission.
                return _cmdSetupDirectMapping ??
                       (_cmdSetupDirectMapping =
                           new NamedCommand("Setup direct mapping".Loc(),
                               new DelegateCommand(CmdSetupDirectMappingExecute)).WithExecutePermissions(
                                   TorvitroPermission.Clients_Module_CompanyProfile_ExternalChannel_Edit));
            }
        }

        private void CmdSetupDirectMappingExecute()
        {
            // Maps every active rate that is neither auxiliary nor negotiated. An existing channel
            // rate with the same RateId is reused, so running the command twice creates no
            // duplicates. Either way, the external code is overwritten with the rate's Code; a
            // rate coded "BAR" gets the external code "BAR".
            foreach (var rate in Context.Dictionaries.Rate.GetAllActive().Where(r=>!r.IsAuxiliary && !r.IsNegotiated))
            {
                var channelRate = Rates.FirstOrDefault(r => r.Model.RateId == rate.Id);
                if (channelRate == null)
                {
                    // New rows are built directly around the channel id and rate id and added with
                    // Rates.Add instead of AddNewItem.
                    channelRate = new ChannelRateViewModel(Context, new ChannelRate {ChannelId = Model.Id, RateId = rate.Id});
                    Rates.Add(channelRate);
                }
                channelRate.ExternalRateCode = rate.Code;
            }
            // Active room types are mapped the same way, skipping those whose class system code is
            // the house or lodging code.
            foreach (var roomType in Context.Dictionaries.RoomType.GetAllActive().Where(r => r.RoomTypeClass.Model.SystemCode != RoomTypeClass.SysHouse && r.RoomTypeClass.Model.SystemCode != RoomTypeClass.SysLodging))
            {
                var channelRoomType = RoomTypes.FirstOrDefault(rt => rt.RoomType.Id == roomType.Id);
                if (channelRoomType == null)
                {
                    channelRoomType = new ChannelRoomTypeViewModel(Context, new ChannelRoomType {ChannelId = Model.Id, RoomTypeId = roomType.Id});
                    RoomTypes.Add(channelRoomType);
                }
                // The external id is written on the room type model itself, whereas the rate loop
                // goes through the view model's ExternalRateCode property.
                channelRoomType.Model.ExternalId = roomType.Code;
            }
        }

        private void CmdUpdateAvailabilityRates()
        {
            // Uses the same id-based service pattern as the availability update and has the same
            // new-model gate.
            Context.TaskManager.Execute(new Operation("Update rates in channel".Loc(), Context.ChannelService.UpdateRatesForChannelAsync(Model.Id), true));
        }

        private bool CmdUpdateRatesCanExecute()
        {
            return !Model.IsNew;
        }

        /// <summary>
        /// Null means the description has not been loaded yet; the callback never stores null here.
        /// </summary>
        private string _channelDescription;

        [AffectedByProperties(nameof(TypeName))]
        [UiAspect]
        public string ChannelDescription
        {
            get
            {
                // A read while the cache is null and TypeName is set starts an asynchronous load,
                // and this read returns null. When the callback sets the property, the change
                // notification makes bindings read it again.
                if (_channelDescription == null && !string.IsNullOrEmpty(TypeName))
                {
                    LoadChannelDescription();
                }
                return _channelDescription;
            }
            set
            {
                _channelDescription = value;
                OnPropertyChanged(nameof(ChannelDescription));
            }
        }

        private void LoadChannelDescription()
        {
            Context.TaskManager.Execute(
                new Operation<string>("Loading channel description".Loc(),
                    ClientsModuleViewModelContext.ChannelService.GetChannelDescriptionAsync(Model.Id), false),
                r =>
                {
                    // A null result is stored as "", so later reads see a non-null value and do
                    // not start another load.
                    ChannelDescription = r ?? "";
                });
        }
    }
}
