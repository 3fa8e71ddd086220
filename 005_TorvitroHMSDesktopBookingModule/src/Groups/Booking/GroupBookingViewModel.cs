/*
 * Backs the editing card for one group booking: it wraps a GroupBookingModel, exposes its fields
 * as bindable properties, and lazily builds child view models (event, quota, folio, agents, custom
 * fields, status history) from the model's collections. Loading, saving, status transitions and
 * cloning are sent to the group booking service as confirmable operations. Returned models flow
 * back through UpdateModel, OnModelUpdated and OnModelLoaded, which rebuild the ModelMap, refresh
 * the folio inside the change tracker and restore the user's lodging and quota selections. A
 * server event for mass reservations on this card's quota triggers a merge from the server, and so
 * does re-activating a loaded card. Booker and payer company profiles can be created inline, and
 * picking the paying profile rewrites payers on group-paid folio pockets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.ServiceModel;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.BL.Contracts.Accounting;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.Desktop.BookingModule.Booking.WizardSteps;
using Torvitro.HMS.Desktop.BookingModule.BookingWizard;
using Torvitro.HMS.Desktop.BookingModule.Events;
using Torvitro.HMS.Desktop.BookingModule.Groups.Commands;
using Torvitro.HMS.Desktop.BookingModule.Shared;
using Torvitro.HMS.Desktop.ClientsModule;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.Quotas;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ExternalIds;
using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Workflow;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Events;
using Prism.Commands;
using Prism.Events;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Entities.Security;
using Quirco.Common.Events;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.Common.Workflow;
using Quirco.SimpleLocalizer;
using Notification = Quirco.Common.Infrastructure.Confirmations.Notification;

namespace Torvitro.HMS.Desktop.BookingModule.Groups.Booking
{
    /// <summary>
    /// Card view model for one group booking; on top of the entity-card base it serves navigation
    /// info, folio ownership, custom field values and tab selection through the interfaces it
    /// implements.
    /// </summary>
    public sealed class GroupBookingViewModel : EntityCardViewModel<GroupBookingModel>, INavigationInfoProvider, IFolioOwnerViewModel<GroupBookingFolioViewModel>, IHasCustomFieldValueCollection, IHasSelectedTab
    {
        #region Constructor

        public GroupBookingViewModel(GroupBookingModel model, BookingModuleViewModelContext context, IModuleNavigationManager navigationModel, bool loadModelOnActivation = false)
            : base(context, loadModelOnActivation)
        {
            Context = context;
            _navigationModel = navigationModel;
            WithInfrastructureService(Context.InfrastructureService);

            // The incoming model is applied through the overridden UpdateModel, so the folio view
            // model is already synchronized when the model carries a folio.
            UpdateModel(model);
            // A fresh map is created after the model is set, and the booker and payer profiles are
            // registered in it; OnModelLoaded repeats these two registrations after every load.
            ModelMap = new ModelMap();

            ModelMap.ResolveReference(Model.GroupBooking.CompanyProfile);
            ModelMap.ResolveReference(Model.GroupBooking.PayingCompanyProfile);

            // Editing tags and saving both require the GroupBooking_Modify permission.
            Tags.CmdShowTags.WithExecutePermissions(TorvitroPermission.GroupBooking_Modify);
            CmdSave.WithExecutePermissions(TorvitroPermission.GroupBooking_Modify);

            SelectedTab = 0;

            // This is the context's shared aggregator that carries server events, not
            // LocalEventAggregator; the handler filters the events by quota.
            IEventAggregator remoteEventAggregator = context.EventAggregator;
            remoteEventAggregator.GetEvent<ServerEvent<MassReservationsCreatedEvent>>()
                                        .Subscribe(MassReservationsCreated);
        }

        #endregion

        #region Fields

        /// <summary>
        /// A private aggregator created per card instance, separate from the context's aggregator
        /// used for server events.
        /// </summary>
        public EventAggregator LocalEventAggregator { get; } = new EventAggregator();

        private ClientsModuleAutoCompleteBoxRegistry _clientsModuleAutoCompleteBoxRegistry;

        /// <summary>
        /// Cached view model for the booking's company profile, built on first read of
        /// CompanyProfileId and replaced by its setter.
        /// </summary>
        private CompanyProfileViewModel              _companyProfileId;
        /// <summary>
        /// Callbacks built once on first access and reused for every inline profile creation.
        /// </summary>
        private Action<string>                       _createCompanyProfile;
        private Action<string>                       _createPayingCompanyProfile;

        private NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> _customFieldValues;

        private GroupBookingFolioViewModel _folio;

        private NestedObservableCollection<GroupBookingAgent, BookingAgentViewModel<GroupBookingAgent>> _groupBookingAgents;

        private CompanyProfileViewModel _payingCompanyProfileId;

        private QuotaViewModel _quota;

        private WorkflowStatusHistoryViewModel<GroupBookingStatus> _statusHistory;

        private NamedCommand _cmdCloneBooking;

        private readonly IModuleNavigationManager                                       _navigationModel;

        private GroupBookingEventViewModel _event;

        private int _selectedTab;

        private ExternalIdsViewModel _externalIds;

        /// <summary>
        /// Ids of quota bookings the user had selected, held until a later UpdateModel finds the
        /// quota's bookings loaded and reselects them; cleared once applied.
        /// </summary>
        private long[] _quotaSelectedItems;
        #endregion


        #region Overrides of ViewModel

        /// <summary>
        /// Tags live on the inner GroupBooking entity, not on the wrapper model.
        /// </summary>
        public override IHasTagsEntity EntityWithTags => Model.GroupBooking;

        #endregion

        #region Прибытие событий от мастера бронирования

        /// <summary>
        /// Обработчик сообщений от общего агрегатора событий (бронирования групп)
        /// </summary>
        /// <param name="obj"></param>
        private void MassReservationsCreated(MassReservationsCreatedEvent obj)
        {
            // Events for any other quota are ignored, so mass creation elsewhere does not refresh
            // this card.
            if (obj.QuotaId == Quota?.Id)
            {                
                // The server copy is merged into the card instead of replacing the model outright.
                MergeModelFromServer();
            }
        }

        #endregion

        #region Свойства экземпляра

        /// <summary>
        /// Указатель на сервис свойств.
        /// </summary>
        public IClientServiceAsync ClientService
        {
            get { return Context.ClientService; }
        }



        #region Implementation of IBookingCardViewModel

        public BookingModuleViewModelContext Context { get; }

        [ChildViewModel]
        public GroupBookingEventViewModel Event
        {
            // Built on first read with this card as its parent; the setter swaps in another
            // instance and notifies.
            get { return _event ?? (_event = new GroupBookingEventViewModel(this, Context)); }
            set
            {
                _event = value;
                OnPropertyChanged();
            }
        }
        #endregion

        public Action<string> CreateCompanyProfile
        {
            get
            {
                // Given the name the user typed, the cached callback saves a new profile in the
                // open status through the client service; on success CreateCompanyProfileComplete
                // selects it as the booking's company.
                return _createCompanyProfile ?? 
                       (_createCompanyProfile = cn => CreateCompanyProfileAction(
                                                        new CompanyProfile()
                                                        {
                                                            Status = (string)(EntityEnum<ProfileStatus>)ProfileStatus.Open,
                                                            Name = cn,
                                                        }, 
                                                        CreateCompanyProfileComplete)
                       );
            }
        }

        public bool CanCreateNewCompany
        {
            // Only a Granted evaluation counts; every other evaluation result means the user may
            // not create companies.
            get { return Context.SecurityContext.CurrentPrincipal.CheckPermission(TorvitroPermission.Clients_Module_CompanyProfileChange) == PermissionEvaluationResult.Granted; }
        }

        public Action<string> CreatePayingCompanyProfile
        {
            get
            {
                // Same flow as CreateCompanyProfile, but the profile is flagged as payer and
                // completion assigns PayingCompanyProfileId, which also updates folio payers.
                return _createPayingCompanyProfile ??
                       (_createPayingCompanyProfile = cn => CreateCompanyProfileAction(new CompanyProfile()
                                                                                       {
                                                                                           Status = (string)(EntityEnum<ProfileStatus>)ProfileStatus.Open,
                                                                                           Name = cn,
                                                                                           IsPayer = true,
                                                                                       },
                                                                                       CreatePayingCompanyProfileComplete));
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<GroupBookingAgent, BookingAgentViewModel<GroupBookingAgent>> GroupBookingAgents
        {
            get
            {
                // Built once, and only when the model has an agent list (OnModelUpdated supplies
                // an empty one when missing); rows added through the collection get a new
                // GroupBookingAgent, and every agent view model shares this card's registry and
                // ModelMap.
                if (_groupBookingAgents == null && Model.GroupBooking.BookingAgents != null)
                {
                    _groupBookingAgents = new NestedObservableCollection<GroupBookingAgent, BookingAgentViewModel<GroupBookingAgent>>(Model.GroupBooking.BookingAgents,
                            ba => new BookingAgentViewModel<GroupBookingAgent>(ba, Context, ClientsModuleAutoCompleteBoxRegistry, ModelMap),
                            () => new GroupBookingAgent());
                }
                return _groupBookingAgents;
            }
        }

        [ChildViewModel]
        public WorkflowStatusHistoryViewModel<GroupBookingStatus> StatusHistory
        {
            get
            {
                // Unlike the other children, the history view model is rebuilt on every read while
                // a change log exists; when the log is null the previously built instance, or
                // null, is returned.
                if (Model != null && Model.GroupBooking.StatusChangeLog != null) 
                    _statusHistory = new WorkflowStatusHistoryViewModel<GroupBookingStatus>(Model.GroupBooking.StatusChangeLog, Dictionaries);
                return _statusHistory;
            }
        }

        public ClientsModuleAutoCompleteBoxRegistry ClientsModuleAutoCompleteBoxRegistry
        {
            get
            {
                if (_clientsModuleAutoCompleteBoxRegistry == null)
                {
                    _clientsModuleAutoCompleteBoxRegistry = new ClientsModuleAutoCompleteBoxRegistry(Context.ToClientModuleContext());
                    // The quota filter excludes this booking's own quota from lookups; Quota is
                    // read each time the predicate runs, so it follows the current quota.
                    _clientsModuleAutoCompleteBoxRegistry.SetQuotaFilterPredicate(q => q.Id != Quota?.Id);
                }
                return _clientsModuleAutoCompleteBoxRegistry;
            }
        }

        #region Implementation of IHasSelectedTab

        [UiAspect]
        public int SelectedTab
        {
            get { return _selectedTab; }
            set
            {
                _selectedTab = value;
                OnPropertyChanged();
            }
        }

        #endregion

        public CompanyProfileViewModel CompanyProfileId
        {
            get
            {
                if (_companyProfileId == null && Model.GroupBooking.CompanyProfile != null)
                {
                    _companyProfileId = new CompanyProfileViewModel(Context.ToClientModuleContext(), Model.GroupBooking.CompanyProfile, false);
                }

                return _companyProfileId;
            }
            set
            {
                // Re-selecting the same instance changes nothing and raises no notification.
                if (_companyProfileId == value)
                {
                    return;
                }

                _companyProfileId = value;
                // The id always mirrors the selection and becomes null when the selection is
                // cleared.
                Model.GroupBooking.CompanyProfileId = value?.Model.Id;
                // Only a new, not yet saved profile is kept as a navigation reference, resolved
                // through ModelMap so one instance is shared; for an existing profile or a cleared
                // selection the reference becomes null and the id alone identifies the company.
                Model.GroupBooking.CompanyProfile = value != null && value.IsNew ? ModelMap.ResolveReference(value.Model) : Model.GroupBooking.CompanyProfile = null;
                OnPropertyChanged();
            }
        }

        public CompanyProfileViewModel PayingCompanyProfileId
        {
            get
            {
                if (_payingCompanyProfileId == null && Model.GroupBooking.PayingCompanyProfile != null)
                {
                    _payingCompanyProfileId = new CompanyProfileViewModel(Context.ToClientModuleContext(), Model.GroupBooking.PayingCompanyProfile, false);
                }

                return _payingCompanyProfileId;
            }
            set
            {
                if (_payingCompanyProfileId == value)
                {
                    return;
                }

                _payingCompanyProfileId = value;

                Model.GroupBooking.PayingCompanyProfileId = value?.Model.Id;
                // Same id and reference rules as CompanyProfileId; after that, UpdatePayerOnFolio
                // copies the new payer onto group-paid folio pockets.
                Model.GroupBooking.PayingCompanyProfile = value != null && value.IsNew ? ModelMap.ResolveReference(value.Model) : Model.GroupBooking.PayingCompanyProfile = null;
                UpdatePayerOnFolio();
                OnPropertyChanged();
            }
        }

        public string Name
        {
            get { return Model.GroupBooking.Name; }
            set
            {
                Model.GroupBooking.Name = value;
                OnPropertyChanged();
            }
        }

        //Гипертекст бронирования группы:
        public string GroupBookingHyperlink
        {
            get
            {
                // The model's link value serves both as the href and as the visible anchor text.
                return "<a href='" + Model.GroupBookingHyperlink + "'>" + Model.GroupBookingHyperlink + "</a>";
            }
        }

        public string Notes
        {
            get { return Model.GroupBooking.Notes; }
            set
            {
                if (Model.GroupBooking.Notes == value)
                    return;
                Model.GroupBooking.Notes = value;
                OnPropertyChanged();
            }
        }

        public bool IsGroupRate
        {
            get { return Model.GroupBooking.IsGroupRate; }
            set
            {
                if (Model.GroupBooking.IsGroupRate != value)
                {
                    Model.GroupBooking.IsGroupRate = value;
                    OnPropertyChanged();
                }
            }
        }

        public GuaranteeKindViewModel GuaranteeKind
        {
            get { return Dictionaries.GuaranteeKind.Get(Model.GroupBooking.GuaranteeKindId); }
            set
            {
                // The early return applies only when the same non-null kind is chosen again; a
                // null value always goes through and clears the id.
                if (value != null && Model.GroupBooking.GuaranteeKindId == value.Id)
                    return;
                Model.GroupBooking.GuaranteeKindId = value?.Model.Id;
                OnPropertyChanged();
            }
        }

        public GroupBookingStatus Status
        {
            // The status is stored on the entity as a string and converted to and from the enum
            // through EntityEnum.
            get { return EntityEnum<GroupBookingStatus>.Parse(Model.GroupBooking.Status); }
            set
            {
                if (Model.GroupBooking.Status == (string)(EntityEnum<GroupBookingStatus>)value)
                    return;
                Model.GroupBooking.Status = (string)(EntityEnum<GroupBookingStatus>)value;
                OnPropertyChanged();
            }
        }

        //Тариф на группу
        public RateViewModel DefaultRate
        {
            get { return Dictionaries.Rate.Get(Model.GroupBooking.DefaultRateId); }
            set
            {
                // Both sides are compared null-safely, so picking null when no rate is set is a
                // no-op.
                if (Model.GroupBooking?.DefaultRateId == value?.Id)
                    return;
                Model.GroupBooking.DefaultRateId = value?.Model.Id;

                // The quota is told about the new rate before the change notification is raised.
                OnDefaultRateChanged(value);

                OnPropertyChanged();
            }
        }

        private void OnDefaultRateChanged(RateViewModel rate)
        {
            // New bookings skip this, and OnModelUpdated applies the default rate to the quota
            // after every model update anyway.
            if (!Model.GroupBooking.IsNew)
            {
                Quota.UpdateDefaultRate(rate?.Id, null);
            }
        }

        [ChildViewModel]
        public QuotaViewModel Quota
        {
            get
            {
                // Created once, and only when the model has a quota list. Blocks show only for a
                // saved booking whose quota is not flagged NoBlocks; a missing quota or a null
                // flag counts as having blocks, while a new booking hides them either way. The
                // flag is computed at creation and not re-evaluated later.
                if (_quota == null && Model.GroupBooking.Quotas != null)
                {
                    _quota = new GroupBookingQuotaViewModel(this)
                    {
                        AreBlocksVisible = !Model.IsNew && (Model?.GroupBooking?.Quota?.NoBlocks != true)
                    };
                }

                return _quota;
            }
        }

        [AffectedByProperties(nameof(Name))]
        public override string DisplayName
        {
            get
            {
                // For example, a saved booking numbered 17 and named Smith shows as Group №17
                // 'Smith' (localized), while a new one shows New group booking 'Smith'.
                return !Model.IsNew
                    ? $"{"Group".Loc()} №{GenericNo} '{Name}'"
                    : $"{"New group booking".Loc()} '{Name}'";
            }
        }

        /// <summary>
        /// Код группы бронирования.
        /// </summary>
        public string GenericNo
        {
            get { return Model.GroupBooking.GenericNo; }
            set
            {
                if (Model.GroupBooking.GenericNo == value)
                    return;
                Model.GroupBooking.GenericNo = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Идентификатор фолио.
        /// </summary>
        public long FolioId => Model.GroupBooking.FolioId ?? 0;

        public ModelMap ModelMap { get; private set; }

        public GroupBookingFolioViewModel Folio
        {
            get
            {
                // Built once the model carries a folio; UpdateModel later pushes newer folios into
                // this same instance instead of replacing it.
                if (_folio == null && Model.GroupBooking.Folio != null)
                {
                    _folio = new GroupBookingFolioViewModel(this, Model.GroupBooking.Folio, 
                                                            Context, 
                                                           Context.FolioService,
                                                            Context.ReportFactory,
                                                            Context.PaymentProcessorFactory);
                }


                return _folio;
            }
        }

        public long PropertyId
        {
            get { return Model.PropertyId; }
        }

        #endregion

        #region Реализация интерфейса IFolioOwnerViewModel

        #region Implementation of IFolioOwnerViewModel

        IHasFolio IFolioOwnerViewModel<GroupBookingFolioViewModel>.Model => Model; 

        void IFolioOwnerViewModel<GroupBookingFolioViewModel>.UpdateModel(IHasFolio model)
        {
            // The cast requires a GroupBookingModel; any other IHasFolio throws
            // InvalidCastException.
            UpdateModel((GroupBookingModel)model);
        }

        #endregion

        /// <summary>
        /// Обновляет данные в моделе группового бронирования.
        /// </summary>
        public void UpdateFolio(Folio folio)
        {
            // The folio from the caller replaces the one on the entity before its pockets are
            // reconciled.
            Model.GroupBooking.Folio = folio;

            foreach (var folioPocket in Model.GroupBooking.Folio.Pockets)
            {
                // Pockets whose payer equals the paying profile are pointed at the booking's own
                // profile instance, so both share one object.
                if (folioPocket.PayerAccount != null && folioPocket.PayerAccount.Equals(Model.GroupBooking.PayingCompanyProfile))
                {
                    folioPocket.PayerAccount = Model.GroupBooking.PayingCompanyProfile;
                }
            }

            // Re-applying the current model pushes the new folio into the folio view model and the
            // change tracker; HasChanges records that the folio edit is still unsaved.
            UpdateModel(Model);
            HasChanges = true;
        }

        public override void SaveModel(bool keepCardOpen = false, Action successCallback = null)
        {
            // The base signature forwards with no request configurer, which the overload below
            // turns into an identity function.
            SaveModel(keepCardOpen, successCallback, null);
        }

        #endregion

        [ChildViewModel]
        public NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> CustomFieldValues
        {
            get
            {
                if (_customFieldValues == null && Model.GroupBooking.CustomFieldValues != null)
                {
                    _customFieldValues = new NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel>(Model.GroupBooking.CustomFieldValues,
                            cfv => new CustomFieldValueViewModel(cfv, Dictionaries),
                            () => new CustomFieldValue());
                    // Sorted by SortOrder once, when the collection is first built.
                    _customFieldValues.Sort(a => a.SortOrder);
                }
                return _customFieldValues;
            }
        }


        public string Icon => "\uF0C0";

        [AffectedByProperties(nameof(Name))]
        public string Description => Name;

        public string Title => DisplayName;
        public ExternalIdsViewModel ExternalIds
        {
            get
            {
                // Null unless at least one external id exists; once built, the view model is
                // cached.
                if (Model?.GroupBooking.ExternalIds?.Any() != true)
                    return null;
                return _externalIds ?? (_externalIds = new ExternalIdsViewModel(Model.GroupBooking.ExternalIds));
            }
        }

        public override NotificationsWizardStepViewModel GetStep(Notification notification, NotificationContainer notificationContainer, object extraData = null)
        {
            // The base builder goes first, so only notifications it cannot handle reach the checks
            // below.
            var step = base.GetStep(notification, notificationContainer);
            if (step != null)
                return step;

            // Notification ids are matched against the names of the enum members.
            if(notification.Id == FolioNotificationType.CheckFolioIsBalanced.ToString())
            {
                return new FolioNavigateStep(this);
            }

            if(notification.Id== GroupBookingNotificationType.GroupBookingCheckout.ToString())
            {
                return new NotificationsWizardStepViewModel { Content = new CheckoutPostingStepViewModel(Model, Dictionaries) };
            }

            if (notification.Id == GroupBookingNotificationType.CancelReasonConfirmation.ToString())
            {
                return new NotificationsWizardStepViewModel {Content = new CancellationReasonStepViewModel(Model, Dictionaries)};
            }

            if(notification.Id== BookingNotificationType.CreateAutoTransferInstruction.ToString())
            {
                return new AddAutoTransferInstructionStepViewModel(Model);
            }

            if (notification.Id == BookingNotificationType.GroupBookingAddToWaitList.ToString())
            {
                return new NotificationsWizardStepViewModel { Content = new WaitListWizardStepGroupBookingViewModel(this) };
            }

            // Anything not matched here is handed to the clients module step builder, which may
            // produce the step.
            return new ClientsModuleStepsBuilder().GetStep(notification, notificationContainer, Context);
        }
        #region DictionariesProperties

        public WaitListViewModel WaitList
        {
            // The wait list is held on the wrapper model, not on the inner GroupBooking entity.
            get => Dictionaries.WaitList.Get(Model.WaitListId);
            set
            {
                if (Model.WaitListId == value?.Id)
                    return;

                Model.WaitListId = value?.Model.Id;
                OnPropertyChanged();
            }
        }

        #endregion

        private void CreateCompanyProfileAction(CompanyProfile cn, Action<CompanyProfile> complete)
        {
            // Each confirmation round reuses the request carried as the confirmation payload, or
            // builds a new one. Container is always reset to the current confirmations before the
            // save is sent. complete receives the saved profile, and failures go to the context's
            // exception handler.
            new NotifyableOperationsManager<CompanyProfile, CompanyProfileSaveRequest>(TaskManager, ModalDialogService, ac:null, context:this)
            .ExecuteConfirmableOperation(c =>
            {
                var r = c.Payload ?? new CompanyProfileSaveRequest(false, c);
                r.Container = c;
                return new Operation<CompanyProfile>("Create company profile".Loc(), Context.ClientService.SaveCompanyProfileAsync(cn, r), false);

            }, complete, Context.ExceptionHandler);
        }

        private void CreateCompanyProfileComplete(CompanyProfile cp)
        {
            CompanyProfileId = new CompanyProfileViewModel(Context.ToClientModuleContext(), cp, false);
        }

        private void CreatePayingCompanyProfileComplete(CompanyProfile cp)
        {
            PayingCompanyProfileId = new CompanyProfileViewModel(Context.ToClientModuleContext(), cp, false);
        }


        #region Overrides of CardViewModel<GroupBookingModel>
       
        protected override PrintableFormDto TryCreatePrintableFormDto(PrintableFormViewModel formToPrint)
        {
            // Both group booking form types are built the same way from the folio's transactions;
            // every other type yields null.
            if (formToPrint.DtoType == PrintableFormDtoType.GroupBooking_Common || formToPrint.DtoType == PrintableFormDtoType.GroupBooking_Short)
            {
                return new GroupBookingPrintableFormDto(
                    formToPrint, 
                    Context, 
                    Context.ReportFactory,
                    this,
                    Folio.Transactions,
                    null,
                    false);
            }
            return null;
        }

        protected override IEnumerable<PrintableFormDtoType> GetAvailablePrintableFormDtoTypes()
        {
            yield return PrintableFormDtoType.GroupBooking_Common;
            yield return PrintableFormDtoType.GroupBooking_Short;
        }

        private void UpdatePayerOnFolio()
        {
            // Only pockets whose standard pocket is paid by the group get the paying profile's id.
            // When the paying profile is cleared, those pockets get a null payer; pockets paid by
            // anyone else are left alone.
            if(Folio != null)
            {
                foreach (FolioPocket pocket in Model.Folio.Pockets)
                {
                    var standardPocket = Dictionaries.StandardFolioPocket.Get(pocket.StandardFolioPocketId);
                    if(standardPocket?.FolioPocketPayer == StandardFolioPocketPayer.Group)
                    {
                        pocket.PayerAccountId = PayingCompanyProfileId?.Id;
                    }
                }
            }
        }

        protected override Operation<GroupBookingModel> GetLoadOperation()
        {

            // A new booking with a preset number is loaded by that number; a new one without a
            // number is created by the server for the current property; a saved booking is loaded
            // by its id.
            if (Model.IsNew)
            {
                if (!string.IsNullOrEmpty(Model.GroupBooking.GenericNo))
                {
                    return new Operation<GroupBookingModel>("Reservation loading".Loc(), Context.GroupBookingService.LoadBookingByGenericNoAsync(Model.GroupBooking.GenericNo, true), true);
                }
                else
                {
                    return new Operation<GroupBookingModel>("Create a new reservation".Loc(), Context.GroupBookingService.CreateNewBookingAsync(Context.SecurityContext.CurrentPropertyId), true);
                }
            }

            return new Operation<GroupBookingModel>("Reservation loading".Loc(), Context.GroupBookingService.LoadBookingAsync(Model.Id, true), true);
        }


        public void SaveModel(bool keepCardOpen = false, Action successCallback = null, Func<SaveGroupBookingRequest, SaveGroupBookingRequest> requestConfigurer = null)
        {
            if (requestConfigurer == null)
            {
                requestConfigurer = r => r;
            }

            // The flags are set before the asynchronous save starts, so the base class sees them
            // when the result arrives.
            KeepCardOpenOnSave = keepCardOpen;
            SaveInProgress = true;
            // Daily-rate prices are recomputed first so the model sent to the server carries
            // current prices.
            Quota.DailyRate?.UpdatePrices();
            // Each confirmation round builds a fresh live-model save request, passes it through
            // the configurer, and sends it. On success the saved model is applied before the
            // caller's callback runs; errors go to OnError.
            ExecuteConfirmableOperationWithModelUpdateOnError(c => new Operation<GroupBookingModel>("Reservation saving".Loc(), Context.GroupBookingService.SaveBookingAsync(requestConfigurer(new SaveGroupBookingRequest(Model, SynchronizationMode.LiveModel, c))), true),
                m =>
                {
                    OnModelSaved(m);
                    successCallback?.Invoke();
                },
                exc => OnError(null, exc));
        }

        protected override void OnModelSaved(GroupBookingModel model)
        {
            base.OnModelSaved(model);
            // The success toast is shown only after the base class has applied the saved model.
            Context.NotificationsManager.Show(NotificationLevel.Success, "Saving".Loc(), "Group reservation was successfully saved".Loc());
        }

        public override void ReloadModel(bool force = false)
        {
            // Without a group booking service in the context, reload is silently skipped.
            if (Context.GroupBookingService == null)
                return;
            base.ReloadModel(force);
        }

        public string GetRecipientEmail()
        {
            // Always null; the card has no recipient address.
            return null;
        }
        #region Overrides of EntityCardViewModel

        protected override void OnModelLoaded(GroupBookingModel booking)
        {
            base.OnModelLoaded(booking);
            // The profiles of the freshly loaded entity are registered again, and the quota
            // commands are refreshed to match the new state.
            ModelMap.ResolveReference(Model.GroupBooking.CompanyProfile);
            ModelMap.ResolveReference(Model.GroupBooking.PayingCompanyProfile);

            Quota.RaiseCommandsChanged();
        }

        protected override void InitializeMainCommands(ObservableCollection<ICommand> commands)
        {
            base.InitializeMainCommands(commands);

            // No transition commands until the model lists its possible states.
            if (Model?.PossibleStates == null) {
                return;
            }

            foreach (TransitionDescriptor<GroupBookingStatus> s in Model.PossibleStates.Where(s => s.IsVisible))
            {
                // One command per visible transition, with the descriptor as its parameter; denied
                // transitions cannot execute. The main transition is marked primary, and each deny
                // reason becomes one tooltip line, so two reasons give a two-line tooltip on a
                // disabled button.
                var cmd = new NamedCommand(s.ActionName, new DelegateCommand<TransitionDescriptor<GroupBookingStatus>>(MoveToState, descriptor => descriptor != null && !descriptor.IsDenied()), s);
                if (s.IsMain)
                {
                    cmd.WithKind(CommandKind.Primary);
                }

                if (s.IsDenied())
                {
                    cmd.ToolTip = string.Join("\n", s.DenyReasons);
                }
                commands.Add(cmd);
            }
        }

        protected override void InitializeContextCommands(ObservableCollection<ICommand> commands) {
            // Clone is added ahead of the base context commands, so it comes first in the list.
            commands.Add(CmdCloneBooking);

            base.InitializeContextCommands(commands);
        }

        public void MoveToState(TransitionDescriptor<GroupBookingStatus> transitionDescriptor)
        {
            // The modifier state is captured at click time because the callback runs after the
            // asynchronous call has returned.
            var modifierActive = IsModifierActive;
            ExecuteConfirmableOperationWithModelUpdateOnError(
                confirmations => new Operation<GroupBookingModel>("Status change".Loc(),
                    Context.GroupBookingService.ChangeStatusAsync(
                        new ChangeGroupBookingStatusRequest(Model, transitionDescriptor.TransitionId, confirmations, SynchronizationMode.LiveModel)), true),
                model =>
                {
                    // Changes are cleared before the server's model is applied, so the reloaded
                    // card starts clean.
                    HasChanges = false;
                    OnModelLoaded(model);
                    if (transitionDescriptor.SuccessMessage != null)
                    {
                        Context.NotificationsManager.Show(NotificationLevel.Success,
                            transitionDescriptor.ActionName, transitionDescriptor.SuccessMessage);
                    }

                    // The card closes after a successful transition unless the modifier was held
                    // when the command was invoked.
                    if (!modifierActive)
                    {
                        Close(true, true);
                    }
                }
                );
        }

        #endregion

        protected override void OnModelUpdated()
        {
            // Missing lists are replaced with empty ones so the lazily built agent and custom
            // field collections always have something to wrap.
            if (Model.GroupBooking.BookingAgents == null)
                Model.GroupBooking.BookingAgents = new List<GroupBookingAgent>();

            if (Model.GroupBooking.CustomFieldValues == null)
                Model.GroupBooking.CustomFieldValues = new List<CustomFieldValue>();

            // Every model update starts a new map, dropping the references resolved against the
            // previous model.
            ModelMap = new ModelMap();

            base.OnModelUpdated();
            // The default rate is pushed to the quota, together with the quota's existing daily
            // rate id.
            if (DefaultRate != null && Quota != null)
                Quota.UpdateDefaultRate(DefaultRate.Id, Quota.Model?.DailyRateId);
            // For a saved, loaded booking, the quota's availability is reset and the commands are
            // rebuilt for the new state.
            if (!Model.IsNew && IsModelLoaded)
            {
                if (Quota != null)
                    Quota.Availability = null;
                UpdateCommands();
            }
        }

        public void UpdateQuotaSelectedItems(long[] selectedItems)
        {
            _quotaSelectedItems = selectedItems;
        }

        /// <summary>
        /// Обновление модели.
        /// </summary>
        /// <param name="newModel">Новая  модель.</param>
        public override void UpdateModel(GroupBookingModel newModel)
        {
            // The selected lodging is captured before the base update replaces the model, so it
            // can be matched again afterwards.
            LodgingReservationViewModel selectedLR = Model == null
                                                        ? null
                                                        : Event?.SelectedItem;
            base.UpdateModel(newModel);
            
            if (newModel.GroupBooking.Folio != null)
            {
                // The folio is taken out of the tracker, updated, and added back so the tracker
                // follows the refreshed folio objects.
                ChangesAndErrorsTracker.RemoveObjects(Folio);
                Folio.UpdateModel(newModel.GroupBooking.Folio);
                ChangesAndErrorsTracker.AddObjects(Folio);
            }
            if (selectedLR != null && Event != null)
            {
                // Reselected by model equality; if the lodging no longer exists, the selection
                // becomes null.
                Event.SelectedItem = Event?.Lodgings?.FirstOrDefault(l => Equals(l.Model, selectedLR.Model));
            }
            // Pending quota selections are applied only once the quota has bookings; otherwise the
            // ids wait for a later update. For example, pending ids 5 and 9 against bookings 5 and
            // 7 select only 5, and the ids are then cleared.
            if (_quotaSelectedItems?.Any() == true && Quota != null)
            {
                if (Quota.Bookings?.Any() == true)
                {
                    var selectedQuotaItems = Quota.Bookings.Where(b => _quotaSelectedItems.Contains(b.Id)).ToList();
                    Quota.SelectedItems.Clear();
                    Quota.SelectedItems.AddRange(selectedQuotaItems);
                    _quotaSelectedItems = null;
                }
            }
        }
        #endregion

        #region Implementation of IModuleManageable

        internal bool GroupBookingServiceErrorHandler(Exception arg)
        {
            // A validation fault carries the server's model; its first entity is applied so the
            // card shows that version, and the error counts as handled.
            var fe = arg as FaultException<ValidationFault<GroupBookingModel>>;
            if (fe != null)
            {
                UpdateModel(fe.Detail.Entities.First());
                Context.NotificationsManager.Show(NotificationLevel.Error, "ValidationError".Loc(), fe.Message);
                return true;
            }
            // Other errors go to the context handler first; when it declines, the message and
            // stack trace are shown and false is returned.
            if (!Context.ExceptionHandler(arg))
            {
                Context.NotificationsManager.Show(NotificationLevel.Error, "Error".Loc(), arg.Message, arg.StackTrace);
                return false;
            }
            return true;
        }

        #endregion

        protected override void OnActivated()
        {
            base.OnActivated();
            // Re-activation refreshes only saved bookings that have already been loaded.
            if (!Model.IsNew && IsModelLoaded)
            {
                MergeModelFromServer();
            }
        }

        protected override object GetMainModel() => Model.GroupBooking;

        //Ответственный:
        public UserViewModel Manager
        {
            // Returns null when there is no model; otherwise the user is looked up by the manager
            // id.
            get { return Model == null ? null : Dictionaries.User.Get(Model.GroupBooking.ManagerUserId); }
            set
            {
                // As with GuaranteeKind, only re-selecting the same non-null user is skipped; null
                // clears the manager.
                if (value != null && Model.GroupBooking.ManagerUserId == value.Id)
                {
                    return;
                }

                Model.GroupBooking.ManagerUserId = value?.Model.Id;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Сервис бронирований групп.
        /// </summary>
        public IGroupBookingServiceAsync GroupBookingService => Context.GroupBookingService;

        #region CmdCloneBooking

        /// <summary>
        /// Команда, которая копирует бронирование группы.
        /// </summary>
        public NamedCommand CmdCloneBooking => _cmdCloneBooking ?? (_cmdCloneBooking = (new NamedCommand("Copy Group Reservation".Loc(),
                                                    new DelegateCommand(CmdCloneGroupBookingExecute, CmdCloneGroupBookingCanExecute))
                                                    .WithIcon("\uF0C5", transparentBackground:true)
                                                    .WithToolTip("Create and open a group reservation copy".Loc())));

        /// <summary>
        /// Проверка, можно ли использовать команду. Можно, если карточка уже размещена, и бронирование не является историческим объектом.
        /// </summary>
        /// <returns>Можно ли использовать команду.</returns>
        private bool CmdCloneGroupBookingCanExecute()
        {
            // Cloning is allowed only for a saved booking that is not a history entry.
            return !IsNew && HistoryEntry == null;
        }

        /// <summary>
        /// Запуск команды.
        /// </summary>
        private void CmdCloneGroupBookingExecute()
        {
            // The server returns the copy; the toast names the source booking's number, and the
            // copy opens in a new card marked as having changes, navigated to through
            // OpenGroupBookingCommand.
            ExecuteConfirmableOperation<GroupBookingModel>(c => new Operation<GroupBookingModel>("Copy Group Reservation".Loc(), GroupBookingService.CloneGroupBookingAsync(Model, c), true), (clone) =>
            {
                Context.NotificationsManager.Show(NotificationLevel.Success, "Copy Group Reservation".Loc(), "Copy #".Loc() + GenericNo + " " + "Successfully created".Loc());
                 
                var vm = new GroupBookingViewModel(clone, Context, _navigationModel);
                vm.HasChanges = true;

                new OpenGroupBookingCommand(_navigationModel, vm)
                    .Execute();
            });
        }

        #endregion
        
        #region Implementation of INavigationInfoProvider

        /// <summary>
        /// Forwards the navigation interface's flag to the base class's IsActiveOnUi.
        /// </summary>
        bool INavigationInfoProvider.IsActiveOnUi => IsActiveOnUi;

        #endregion
    }
}
