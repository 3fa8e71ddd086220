/*
 * Drives the card for editing one guest profile. The card loads the profile by Id, or by GenericNo
 * for a profile without an Id. It wraps the entity in a child GuestProfileViewModel, which edits
 * and prints it and whose HasChanges flag the card copies. Saving runs as a confirmable operation:
 * notifications returned by the server become wizard steps through GetStep, and the request can be
 * sent again before OnModelSaved shows a success message. Members such as DisplayName,
 * InitializeMainCommands and GetLoadTask read the child view model, so they depend on
 * OnModelUpdated having created it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Xpf.Core.ServerMode;
using Torvitro.HMS.BL.Contracts;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.PrintableForm;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.ClientsModule.GuestProfiles.PrintableForms;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Events;
using Prism.Commands;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.Common.Reporting;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;
using Notification = Quirco.Common.Infrastructure.Confirmations.Notification;

namespace Torvitro.HMS.Desktop.ClientsModule.GuestProfiles
{
    /// <summary>
    /// Логика окна редактирования профиля
    /// </summary>
    public sealed class EditGuestProfileViewModel : EntityCardViewModel<GuestProfile>, INavigationInfoProvider, IHasIcon, IHasSelectedTab
    {
        #region Fields

        /// <summary>
        /// Module view model used as the owner when CmdNavigateToMainProfileExecute opens a card
        /// for another profile.
        /// </summary>
        private readonly ModuleViewModel _clientsModuleViewModel;
        /// <summary>
        /// Held with its concrete type; the Context property returns the same object by casting
        /// base.Context.
        /// </summary>
        private readonly ClientsModuleViewModelContext _context;
        /// <summary>
        /// Stays null until the ClientsModuleAutoCompleteBoxRegistry property is first read, and is
        /// then reused for the life of the card.
        /// </summary>
        private ClientsModuleAutoCompleteBoxRegistry _clientsModuleAutoCompleteBoxRegistry;

        private NamedCommand _cmdNavigateToMainProfile;
        private GuestProfileViewModel _guestProfileViewModel;
        private int _selectedTab;

        #endregion

        #region Constructors

        /// <summary>
        /// The fields are assigned before UpdateModel(model) because OnModelUpdated passes _context
        /// to the child view model it builds.
        /// </summary>
        public EditGuestProfileViewModel(ModuleViewModel clientsModuleViewModel, ClientsModuleViewModelContext context, GuestProfile model, bool loadModelOnActivation = false)
            : base(context, loadModelOnActivation)
        {
            WithInfrastructureService(context.InfrastructureService);
            _context = context;
            _clientsModuleViewModel = clientsModuleViewModel;

            UpdateModel(model);
        }

        #endregion

        #region Overrides of PrintableFormsViewModel

        /// <summary>
        /// Both the guest profile form and the account form are offered, and
        /// TryCreatePrintableFormDto answers both with the same DTO type.
        /// </summary>
        protected override IEnumerable<PrintableFormDtoType> GetAvailablePrintableFormDtoTypes()
        {
            yield return PrintableFormDtoType.GuestProfile;
            yield return PrintableFormDtoType.Account;
        }

        /// <summary>
        /// For either of the two form types this builds a GuestProfilePrintableFormDto from the
        /// child view model with printGroupContents set. Any other type falls through to the base
        /// implementation.
        /// </summary>
        protected override PrintableFormDto TryCreatePrintableFormDto(PrintableFormViewModel formToPrint)
        {
            if (formToPrint.DtoType == PrintableFormDtoType.GuestProfile ||
                formToPrint.DtoType == PrintableFormDtoType.Account)
            {
                return new GuestProfilePrintableFormDto(formToPrint, Context, _context.ReportFactory, GuestProfileViewModel, printGroupContents:true);
            }

            return base.TryCreatePrintableFormDto(formToPrint);
        }

        #endregion

        #region Properties

        public ClientsModuleViewModelContext Context
        {
            get { return (ClientsModuleViewModelContext)base.Context; }
        }

        public ClientsModuleAutoCompleteBoxRegistry ClientsModuleAutoCompleteBoxRegistry
        {
            get { return _clientsModuleAutoCompleteBoxRegistry ?? (_clientsModuleAutoCompleteBoxRegistry = new ClientsModuleAutoCompleteBoxRegistry(Context)); }
        }

        /// <summary>
        /// Built once, so its caption is GuestProfileViewModel.DuplicateText as read on first
        /// access. When it runs, the command receives the main profile's view model as its
        /// parameter.
        /// </summary>
        public NamedCommand CmdNavigateToMainProfile
        {
            get
            {
                return _cmdNavigateToMainProfile ?? (_cmdNavigateToMainProfile = new NamedCommand(GuestProfileViewModel.DuplicateText, new DelegateCommand<GuestProfileViewModel>(CmdNavigateToMainProfileExecute)));
            }
        }

        #endregion

        #region Overrides

        /// <summary>
        /// A null CustomFieldValues is replaced with an empty list before the base class and the
        /// child view model see the model. If Model is null, that step is skipped.
        /// </summary>
        protected override void OnModelUpdated()
        {
            if (Model != null)
            {
                if (Model.CustomFieldValues == null)
                {
                    Model.CustomFieldValues = new List<CustomFieldValue>();
                }
            }

            base.OnModelUpdated();

            // The profile's own view model follows the card's model, and saves and reloads through
            // the card.
            if (GuestProfileViewModel == null)
            {
                GuestProfileViewModel = new GuestProfileViewModel(_context, Model, true) { Parent = this, ReloadDelegate = ReloadModel };
            }
            else
            {
                // On later updates the same child stays in place and only its model is replaced,
                // so the HasChanges subscription made in the setter is kept.
                GuestProfileViewModel.UpdateModel(Model);
            }

            UpdateCommands();
        }

        [ChildViewModel(CleaningType = ViewModelCleaningType.SubscriptionsOnly)]
        public GuestProfileViewModel GuestProfileViewModel
        {
            get { return _guestProfileViewModel; }
            set
            {
                // The HasChanges subscription on the old child is removed here, so the card
                // no longer mirrors its flag; the new child is subscribed instead.
                if (_guestProfileViewModel != null)
                {
                    _guestProfileViewModel.PropertyChanged -= HasChangesHandler;
                }

                _guestProfileViewModel = value;
                if (_guestProfileViewModel != null)
                {
                    _guestProfileViewModel.PropertyChanged += HasChangesHandler;
                }
                OnPropertyChanged("GuestProfileViewModel");
            }
        }

        /// <summary>
        /// Reacts only to "HasChanges" and copies the sender's flag onto the card. Senders that are
        /// not a TrackedViewModel are ignored.
        /// </summary>
        private void HasChangesHandler(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "HasChanges")
            {
                var trackedViewModel = sender as TrackedViewModel;
                if (trackedViewModel != null)
                {
                    HasChanges = trackedViewModel.HasChanges;
                }
            }
        }

        /// <summary>
        /// Adds a status toggle whose caption follows the current status: Closed gives "Activate
        /// profile", and any other status gives "Deactivate profile". The command can always
        /// execute.
        /// </summary>
        protected override void InitializeMainCommands(ObservableCollection<ICommand> commands)
        {
            base.InitializeMainCommands(commands);

            commands.Add(new NamedCommand(GuestProfileViewModel.Status == ProfileStatus.Closed ? Loc("Activate profile") : Loc("Deactivate profile"),
                new DelegateCommand(ChangeStatus, () => true)));
        }

        /// <summary>
        /// Takes the first entry in the ProfileStatus dictionary that differs from the current
        /// status, then refreshes the commands.
        /// </summary>
        private void ChangeStatus()
        {
            GuestProfileViewModel.Status = Dictionaries.ProfileStatus.FirstOrDefault(ps => ps != GuestProfileViewModel.Status);

            UpdateCommands();
        }

        #endregion

        /// <summary>
        /// With Id &gt; 0 the result is "Guest profile" + " " + "#" + GenericNo + " " + the name
        /// with initials, so GenericNo "125" gives "Guest profile #125 &lt;name&gt;", with each
        /// fixed part localized. With Id 0 or below the result is "New guest profile".
        /// </summary>
        public override string DisplayName
        {
            get
            {
                return GuestProfileViewModel.Id > 0
                        ? Loc("Guest profile") + " " + Loc("#") + GuestProfileViewModel.GenericNo + " " + GuestProfileViewModel.Model.GetNameWithInitials()
                        : Loc("New guest profile");
            }
        }

        public string Icon
        {
            get { return "\uF007"; }
        }

        /// <summary>
        /// The attribute ties Description to the three name properties, so it is re-read whenever
        /// one of them changes.
        /// </summary>
        [AffectedByProperties("FirstName", "MiddleName", "LastName")]
        public string Description
        {
            get { return Model.GetFullName(); }
        }

        public string Title
        {
            get { return Loc("Guest profile"); }
        }

        /// <summary>
        /// Builds a card-activation command for a new EditGuestProfileViewModel over the main
        /// profile's model, created with loadModelOnActivation set to true, and runs it at once
        /// with a null parameter.
        /// </summary>
        private void CmdNavigateToMainProfileExecute(GuestProfileViewModel mainGuestProfileViewModel)
        {
            var command = new CardActivationDelegateCommand(_clientsModuleViewModel, "--",
                () => new CardActivationIntent(_clientsModuleViewModel, "--", "GuestProfileView", new EditGuestProfileViewModel(_clientsModuleViewModel, Context, mainGuestProfileViewModel.Model, true)));

            command.Execute(null);
        }

        #region Implementation of INavigationInfoProvider

        bool INavigationInfoProvider.IsActiveOnUi
        {
            get { return IsActiveOnUi; }
        }

        #endregion

        #region Overrides of EntityCardViewModel<GuestProfile>

        protected override Operation<GuestProfile> GetLoadOperation()
        {
            return new Operation<GuestProfile>(Loc("Load a guest profile"), GetLoadTask(), true);
        }

        private Task<GuestProfile> GetLoadTask()
        {
            // A positive Id selects the request by Id; otherwise the request is built from the
            // model's GenericNo.
            var request = Id > 0
                                ? new GetGuestProfileRequest(Id)
                                : new GetGuestProfileRequest(Model.GenericNo);

            // Если загружаем фолио, то необходимо загружать сразу все транзакции, чтобы не выполнять дополнительных запросов.
            if (GuestProfileViewModel.Folio?.LoadFullFolio ?? false)
            {
                request.TransactionsLoadLimit = int.MaxValue;
            }

            return Context.ClientService.GetGuestProfileAsync(request);
        }

        /// <summary>
        /// The caption depends on whether the child's model is new, and is chosen after
        /// base.OnModelSaved has run. The message reads "Guest profile &lt;GenericNo&gt; (&lt;name
        /// with initials&gt;) was saved".
        /// </summary>
        protected override void OnModelSaved(GuestProfile model)
        {
            base.OnModelSaved(model);

            var caption = GuestProfileViewModel.Model.IsNew ? Loc("Creating a guest profile") : Loc("Chang a guest profile");

            _context.NotificationsManager.Show(NotificationLevel.Success, caption,
                Loc("Guest profile") + " " + model.GenericNo + " (" +
                model.GetNameWithInitials() + ") " + Loc("was saved"), null);
        }

        #endregion

        #region Custom - for client header

        /// <summary>
        /// Steps known to the base class come first. Only when the base returns null is
        /// ClientsModuleStepsBuilder asked, using the module context. extraData is not passed on.
        /// </summary>
        public override NotificationsWizardStepViewModel GetStep(Notification notification, NotificationContainer notificationContainer, object extraData = null)
        {
            var step = base.GetStep(notification, notificationContainer);
            if (step != null)
            {
                return step;
            }

            return new ClientsModuleStepsBuilder().GetStep(notification, notificationContainer,_context);
        }

        /// <summary>
        /// The request factory can run more than once for one save. If the container already
        /// carries a request, that request is reused as it is, so choices written into it by wizard
        /// steps, such as SelectedProfileId, go with the next call. Otherwise a new request is
        /// built around the child's model. Container is reset on every pass. The latest operation
        /// is kept in the captured variable so the error handler can pass it to OnError. On
        /// success, OnModelSaved runs before the caller's callback.
        /// </summary>
        public override void SaveModel(bool keepCardOpen = false, Action successCallback = null)
        {
            KeepCardOpenOnSave = keepCardOpen;

            SaveInProgress = true;
            Operation<GuestProfile> operation = null;
            new NotifyableOperationsManager<GuestProfile, GuestProfileSaveRequest>(
                TaskManager, ModalDialogService, null, this).ExecuteConfirmableOperation(
                    ntc =>
                    {
                        var saveRequest = ntc.Payload ?? new GuestProfileSaveRequest(true, !Model.IsNew, ntc)
                        {
                            GuestProfile = GuestProfileViewModel.Model
                        };
                        saveRequest.Container = ntc;
                        operation = new Operation<GuestProfile>(Loc("Save a guest profile"), Context.ClientService.SaveGuestProfileAsync(saveRequest), false);

                        return operation;
                    },
                    m =>
                    {
                        OnModelSaved(m);
                        successCallback?.Invoke();
                    },
                    ex =>
                    {
                        return OnError(operation, ex);
                    });
        }

        #endregion

        [UiAspect]
        public int SelectedTab
        {
            get { return _selectedTab; }
            // Raises PropertyChanged on every assignment, including when the value is unchanged.
            set
            {
                _selectedTab = value;
                OnPropertyChanged("SelectedTab");
            }
        }

        private WcfServerModeDataSource _authorityOrgans;
        public WcfServerModeDataSource AuthorityOrgans
        {
            // The endpoint is the Address of the first configured client whose Types contain
            // "EntityDataService". If there is no such client, or its address is empty, the getter
            // returns null and caches nothing, so the next read tries again. Once built, the data
            // source keys rows by "Id" and is reused.
            get
            {
                if (_authorityOrgans != null)
                {
                    return _authorityOrgans;
                }

                var entityDataServiceClientConfiguration = Context.ClientsConfiguration.Clients.FirstOrDefault(x => x.Types != null && x.Types.Contains("EntityDataService"));
                var endpoint = entityDataServiceClientConfiguration?.Address;
                if (string.IsNullOrEmpty(endpoint))
                {
                    return null;
                }

                // setup data source
                _authorityOrgans = new WcfServerModeDataSource()
                {
                    KeyExpression = "Id",
                    Query = new Torvitro.HMS.Desktop.Common.Booking.DataServiceDataModel(new Uri(endpoint)).AuthorityOrgans,
                };

                return _authorityOrgans;
            }
        }
    }
}
