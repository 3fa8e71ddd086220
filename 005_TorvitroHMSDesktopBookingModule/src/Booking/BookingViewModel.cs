/*
 * Card view model for one reservation. Child view models are created on first read from Model and
 * cached in private fields. OnModelUpdated clears those caches, except the folio, and makes a
 * fresh ModelMap, so the next read rebuilds each child from the replaced model. The commands send
 * the current Model to the booking service, put the returned model back through UpdateModel and
 * set HasChanges so the card shows unsaved changes. Split reservations are cards of the same
 * class, built with the private constructor that points them at this card as owner. GetStep turns
 * notifications returned by the service into wizard steps.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Requests;
using Torvitro.HMS.Desktop.BookingModule.Booking.Folio;
using Torvitro.HMS.Desktop.BookingModule.Booking.Split;
using Torvitro.HMS.Desktop.BookingModule.Booking.Split.Share;
using Torvitro.HMS.Desktop.BookingModule.Booking.Timelines;
using Torvitro.HMS.Desktop.BookingModule.Booking.WizardSteps;
using Torvitro.HMS.Desktop.BookingModule.BookingWizard;
using Torvitro.HMS.Desktop.BookingModule.Dialogs;
using Torvitro.HMS.Desktop.BookingModule.Quotas;
using Torvitro.HMS.Desktop.BookingModule.Shared;
using Torvitro.HMS.Desktop.ClientsModule;
using Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles;
using Torvitro.HMS.Desktop.Common.Accounting.Folio;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.CustomFields;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Prism.Commands;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Confirmations;
using Quirco.Common.Mvvm.Notifications;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;
using Notification = Quirco.Common.Infrastructure.Confirmations.Notification;

namespace Torvitro.HMS.Desktop.BookingModule.Booking
{
    /// <summary>
    /// Card view model for one reservation; lazily builds child view models (guests, agents, stay,
    /// timeline, folio, split reservations) from Model and rebuilds them when the model is replaced.
    /// </summary>
    public sealed class BookingViewModel : EntityCardViewModel<BookingModel>, INavigationInfoProvider, IFolioOwnerViewModel<BookingFolioViewModel>, IHasCustomFieldValueCollection
    {
        /// <summary>
        /// Handed on to split cards and to the quota info. The join command casts it to
        /// BookingModuleViewModel, so joining only works when the card was given a manager of that
        /// type.
        /// </summary>
        private readonly IModuleNavigationManager _navigationModel;

        /// <summary>
        /// The card this split reservation belongs to; null for the card itself.
        /// </summary>
        private readonly BookingViewModel _owner;

        /// <summary>
        /// The only cached child that OnModelUpdated does not clear. UpdateModel swaps its model in
        /// place instead.
        /// </summary>
        private BookingFolioViewModel _folio;
        /// <summary>
        /// Each cached child below stays null until its property is first read. OnModelUpdated sets
        /// them back to null, so they are rebuilt against the new model and its new ModelMap.
        /// </summary>
        private BookingTimelineViewModel _timeline;
        private BookingStayInfoViewModel _stayInfo;
        private NestedObservableCollection<ReservationGuest, GuestViewModel> _reservationGuests;
        private NestedObservableCollection<ReservationAgent, BookingAgentViewModel<ReservationAgent>> _reservationAgents;
        private ObservableCollection<BookingViewModel> _splitReservations;
        private CompanyProfileViewModel _companyProfileId;
        private CompanyProfileViewModel _payingCompanyProfileId;
        private QuotaInfoViewModel _quotaInfo;
        private GuestViewModel _selectedGuest;
        /// <summary>
        /// Not reset on model updates, so one registry serves the card for its whole life and every
        /// agent view model built from it.
        /// </summary>
        private ClientsModuleAutoCompleteBoxRegistry _clientsModuleAutoCompleteBoxRegistry;
        private NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> _customFieldValues;
        private NamedCommand _cmdRefreshPrices;
        private NamedCommand _cmdRefreshLocalPrices;
        private NamedCommand _cmdSplit;
        private NamedCommand _cmdShare;
        private NamedCommand _cmdJoinToSharedBooking;

        /// <summary>
        /// The card loads the booking when it is shown, as the model given is often only what a
        /// list or a link knows of it.
        /// </summary>
        public BookingViewModel(IModuleNavigationManager navigationModel, BookingModel model, BookingModuleViewModelContext context, bool loadModelOnActivation = true)
            : base(context, loadModelOnActivation)
        {
            // Context and the navigation manager are assigned before UpdateModel runs, so anything
            // the update reaches can already use them.
            Context = context;
            _navigationModel = navigationModel;
            WithInfrastructureService(Context.InfrastructureService);

            // During construction _folio is still null, so the override's folio branch is skipped
            // and only the base update runs.
            UpdateModel(model);

            // Saving the card requires the Booking_Modify permission on top of whatever the base
            // save command checks.
            CmdSave.WithExecutePermissions(TorvitroPermission.Booking_Modify);
        }

        /// <summary>
        /// Used for split reservations. It reuses the owner's navigation manager and context and
        /// passes false as loadModelOnActivation, so the card works on the model the owner's server
        /// response carried.
        /// </summary>
        private BookingViewModel(BookingViewModel owner, BookingModel model)
            : this(owner._navigationModel, model, owner.Context, false)
        {
            _owner = owner;
        }

        public BookingModuleViewModelContext Context { get; }

        public IBookingServiceAsync BookingService => Context.BookingService;

        /// <summary>
        /// Replaced by a fresh map on every model update, so this booking's guests, profiles and
        /// agents share instances only within one model.
        /// </summary>
        public ModelMap ModelMap { get; private set; }

        public long PropertyId => Model.PropertyId;

        public string GenericNo => Model.GenericNo;

        public ReservationStatus Status => (ReservationStatus)Model.Status;

        public DateTime CreatedDate => Model.Reservation.CreatedDate;

        public string Notes => Model.Reservation.Notes;

        public string CrsAccount => Model.Reservation.CrsAccount;

        public string LoyaltyCardNo => Model.Reservation.LoyaltyCardNo;

        public decimal? DepositAmount => Model.Reservation.DepositAmount;

        public DateTime? DepositDue => Model.Reservation.DepositDue;

        public DateTime? FactArrivalDateTime => Model.FactArrivalDateTime;

        public DateTime? FactDepartureDateTime => Model.FactDepartureDateTime;

        public string OnlinePaymentHyperLink => Model.OnlinePaymentHyperlink;

        public long? DiscountId => Model.StayInfo.DiscountId;

        public bool IsSplitted => Model.IsSplitted;

        /// <summary>
        /// The card's own reservation; among the split reservations only the one the card was
        /// opened for.
        /// </summary>
        public bool IsPrimary => _owner == null || _owner.Id == Id;

        /// <summary>
        /// Needs the whole chain. A booking without a shared booking, or a shared booking without a
        /// quota, gives false rather than throwing.
        /// </summary>
        public bool IsGroupBooking => Model.SharedBooking?.Quota?.GroupBookingId != null;

        public List<ReservationDto> RelatedReservations => Model.RelatedReservations;

        public GuaranteeKindViewModel GuaranteeKind => Dictionaries.GuaranteeKind.Get(Model.Reservation.GuaranteeKindId);

        /// <summary>
        /// The room the guest is settled in, otherwise the planned one.
        /// </summary>
        public RoomViewModel ActualRoom => Dictionaries.Room.Get(Model.Reservation.SettledInRoomId ?? Model.RoomId);

        /// <summary>
        /// Uses the current room type when the model has one, otherwise the room type booked.
        /// </summary>
        public RoomTypeViewModel ActualRoomType => Dictionaries.RoomType.Get(Model.CurrentRoomTypeId ?? Model.RoomTypeId);

        /// <summary>
        /// Active rates charged in the booking's own stay unit.
        /// </summary>
        public IEnumerable<RateViewModel> ApplicableRates => Dictionaries.Rate.GetAllActive().Where(r => r.StayChargeUnit == Model.StayChargeUnit);

        /// <summary>
        /// Created on first read from the client module context and never reset afterwards.
        /// </summary>
        public ClientsModuleAutoCompleteBoxRegistry ClientsModuleAutoCompleteBoxRegistry =>
            _clientsModuleAutoCompleteBoxRegistry ?? (_clientsModuleAutoCompleteBoxRegistry = new ClientsModuleAutoCompleteBoxRegistry(Context.ToClientModuleContext()));

        /// <summary>
        /// Receives Model.StayInfo itself, whereas EditStayInfo hands its dialog a clone, so this
        /// child edits the booking's own stay.
        /// </summary>
        [ChildViewModel]
        public BookingStayInfoViewModel StayInfo =>
            _stayInfo ?? (_stayInfo = new BookingStayInfoViewModel(Model.StayInfo, Context, Model.Reservation.Id, Model.PropertyId,
                Model.Reservation.CompanyProfileId, Model.Reservation.PayingCompanyProfileId));

        [ChildViewModel]
        public NestedObservableCollection<ReservationGuest, GuestViewModel> ReservationGuests
        {
            get
            {
                // After any model update OnModelUpdated has replaced a null list with an empty
                // one, so this null check only matters for a model that has not been through an
                // update. Each guest receives the current ModelMap, so guests of one model share
                // mapped instances. The last lambda makes an empty ReservationGuest.
                if (_reservationGuests == null && Model.Reservation.ReservationGuests != null)
                {
                    _reservationGuests = new NestedObservableCollection<ReservationGuest, GuestViewModel>(Model.Reservation.ReservationGuests,
                        g => new GuestViewModel(this, Context, g, ModelMap),
                        () => new ReservationGuest());
                }
                return _reservationGuests;
            }
        }

        /// <summary>
        /// The guest the reservation names as main, otherwise the first one.
        /// </summary>
        public GuestViewModel MainGuest =>
            ReservationGuests?.FirstOrDefault(g => g.Model.Id == Model.Reservation.MainGuestId) ?? ReservationGuests?.FirstOrDefault();

        [UiAspect]
        public GuestViewModel SelectedGuest
        {
            // Falls back to MainGuest while nothing is chosen. OnModelUpdated clears the choice,
            // so after every model replacement the main guest of the new model is selected.
            get { return _selectedGuest ?? MainGuest; }
            set
            {
                // Stores and notifies even when the same guest is set again.
                _selectedGuest = value;
                OnPropertyChanged();
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<ReservationAgent, BookingAgentViewModel<ReservationAgent>> ReservationAgents
        {
            get
            {
                // Built the same way as the guests. In addition, each agent gets the card's
                // long-lived autocomplete registry.
                if (_reservationAgents == null && Model.Reservation.ReservationAgents != null)
                {
                    _reservationAgents = new NestedObservableCollection<ReservationAgent, BookingAgentViewModel<ReservationAgent>>(Model.Reservation.ReservationAgents,
                        ra => new BookingAgentViewModel<ReservationAgent>(ra, Context, ClientsModuleAutoCompleteBoxRegistry, ModelMap),
                        () => new ReservationAgent());
                }
                return _reservationAgents;
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel> CustomFieldValues
        {
            get
            {
                if (_customFieldValues == null && Model.CustomFieldValues != null)
                {
                    _customFieldValues = new NestedObservableCollection<CustomFieldValue, CustomFieldValueViewModel>(Model.CustomFieldValues,
                        cfv => new CustomFieldValueViewModel(cfv, Dictionaries),
                        () => new CustomFieldValue());
                    // Sorted by SortOrder once, when the collection is created. It is not
                    // re-sorted later.
                    _customFieldValues.Sort(a => a.SortOrder);
                }
                return _customFieldValues;
            }
        }

        /// <summary>
        /// Despite the name, it holds a profile view model, not an id. It is null while the model
        /// has no company profile and is built once per model otherwise.
        /// </summary>
        public CompanyProfileViewModel CompanyProfileId
        {
            get
            {
                if (_companyProfileId == null && Model.CompanyProfile != null)
                    _companyProfileId = new CompanyProfileViewModel(Context.ToClientModuleContext(), Model.CompanyProfile);
                return _companyProfileId;
            }
        }

        /// <summary>
        /// Same pattern as CompanyProfileId, for the paying company.
        /// </summary>
        public CompanyProfileViewModel PayingCompanyProfileId
        {
            get
            {
                if (_payingCompanyProfileId == null && Model.PayingCompanyProfile != null)
                    _payingCompanyProfileId = new CompanyProfileViewModel(Context.ToClientModuleContext(), Model.PayingCompanyProfile);
                return _payingCompanyProfileId;
            }
        }

        public QuotaInfoViewModel QuotaInfo
        {
            get
            {
                // Stays null when there is no shared booking, or when the shared booking has no
                // quota. The check is repeated on each read until one exists.
                if (_quotaInfo == null && Model.SharedBooking?.Quota != null)
                    _quotaInfo = new QuotaInfoViewModel(Model.SharedBooking.Quota, Context, _navigationModel);
                return _quotaInfo;
            }
        }

        /// <summary>
        /// Every reservation of the shared booking, this one included; each is a card of its own
        /// over the model the server sent with this booking.
        /// </summary>
        public ObservableCollection<BookingViewModel> SplitReservations =>
            _splitReservations ?? (_splitReservations = new ObservableCollection<BookingViewModel>(
                Model.SplitReservations.Select(sr => sr.Id == Model.Id && _owner == null ? this : new BookingViewModel(this, sr))));

        [ChildViewModel]
        public BookingFolioViewModel Folio
        {
            get
            {
                // With no folio in the model this returns null and checks again on the next read.
                // Once built, the instance survives model updates.
                if (_folio == null && Model.Folio != null)
                    _folio = new BookingFolioViewModel(this, Context, Model.Folio, Context.ReportFactory, Context.FolioService, Context.PaymentProcessorFactory);
                return _folio;
            }
        }

        /// <summary>
        /// Excluded from change and error tracking. Reading it builds the folio first, and a
        /// booking without a folio gets a timeline with no transactions.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public BookingTimelineViewModel Timeline =>
            _timeline ?? (_timeline = new BookingTimelineViewModel(Context, this, Folio?.Transactions ?? Enumerable.Empty<TransactionViewModel>()));

        /// <summary>
        /// A saved reservation shows its number and the main guest's name without title, for
        /// example "Reservation №1234 Ann Smith" in the localized form. An unsaved one shows only
        /// the new-reservation text.
        /// </summary>
        [AffectedByProperties(nameof(GenericNo))]
        public override string DisplayName =>
            !IsNew
                ? $"{"Reservation".Loc()} №{GenericNo} {MainGuest?.FullNameNoTitle}"
                : "New reservation".Loc();

        #region Commands

        /// <summary>
        /// Recalculates stay and package prices of every reservation from the rates.
        /// </summary>
        public NamedCommand CmdRefreshPrices => _cmdRefreshPrices ?? (_cmdRefreshPrices =
            new NamedCommand("Recalculate prices".Loc(), new DelegateCommand(() => RefreshPrices(new StayInfoUpdateRequest())))
                .WithIcon("\uF021", true)
                .WithExecutePermissions(TorvitroPermission.Booking_ModifyStayInfo));

        /// <summary>
        /// Recalculates only the local currency prices, at the current exchange rate.
        /// </summary>
        public NamedCommand CmdRefreshLocalPrices => _cmdRefreshLocalPrices ?? (_cmdRefreshLocalPrices =
            new NamedCommand("Recalculate local prices".Loc(), new DelegateCommand(() => RefreshPrices(new StayInfoUpdateRequest { RecalcOnlyLocalCurrencyAmount = true })))
                .WithExecutePermissions(TorvitroPermission.Booking_ModifyStayInfo));

        /// <summary>
        /// Sends the current Model with the given request. A default request recalculates
        /// everything, while RecalcOnlyLocalCurrencyAmount limits the change to local amounts. The
        /// returned model replaces the card's model and is marked as changed, so the new prices
        /// stay unsaved until the card is saved. A failure goes to OnError.
        /// </summary>
        private void RefreshPrices(StayInfoUpdateRequest request)
        {
            TaskManager.Execute(new Operation<BookingModel>("Recalculate prices".Loc(), BookingService.UpdateStayAndPackagePricesAsync(Model, request), true),
                m =>
                {
                    UpdateModel(m);
                    HasChanges = true;
                },
                ex => OnError(null, ex));
        }

        /// <summary>
        /// Gives the guests their own reservations and folios, as the split dialog shares them out.
        /// </summary>
        public NamedCommand CmdSplit => _cmdSplit ?? (_cmdSplit =
            new NamedCommand("SplitReservations".Loc(), new DelegateCommand(CmdSplitExecute))
                .WithExecutePermissions(TorvitroPermission.Booking_Modify));

        /// <summary>
        /// Edits the payment shares of the split reservations night by night.
        /// </summary>
        public NamedCommand CmdShare => _cmdShare ?? (_cmdShare =
            new NamedCommand("Payment shares".Loc(), new DelegateCommand(CmdShareExecute))
                .WithExecutePermissions(TorvitroPermission.Booking_Modify));

        /// <summary>
        /// Joins a reservation chosen in a list to this booking's shared booking.
        /// </summary>
        public NamedCommand CmdJoinToSharedBooking => _cmdJoinToSharedBooking ?? (_cmdJoinToSharedBooking =
            new NamedCommand("Join booking".Loc(), new DelegateCommand(CmdJoinToSharedBookingExecute))
                .WithExecutePermissions(TorvitroPermission.Booking_Modify));

        /// <summary>
        /// The split, share and join commands are appended after the base commands, in that order.
        /// </summary>
        protected override void InitializeSecondaryCommands(ObservableCollection<ICommand> commands)
        {
            base.InitializeSecondaryCommands(commands);
            commands.Add(CmdSplit);
            commands.Add(CmdShare);
            commands.Add(CmdJoinToSharedBooking);
        }

        /// <summary>
        /// Every folio of the dialog becomes one item of the split: its guests, their layouts
        /// summed, and the rate and share of its first guest.
        /// </summary>
        private void CmdSplitExecute()
        {
            // The dialog starts with no extra reservations, so it works only on this booking's
            // guests.
            var dialog = new SplitBookingsDialogViewModel(Context, this, Enumerable.Empty<ReservationDtoViewModel>());
            // Both a cancelled dialog (false) and a dialog closed without a result (null) stop
            // here.
            if (Context.ModalDialogService.ShowDialog(dialog) != true)
                return;

            // Example: guests A and B chosen for folio "1" and guest C for folio "2" give two
            // items. The first item carries A and B, their two layouts added together, and A's
            // share and rate. The second carries C alone. B's own rate and share are not used.
            var request = new SplitBookingRequest
            {
                Booking = Model,
                AutoCalcShareCoefficient = dialog.AutoSplit,
                Items = dialog.GuestFolios.GroupBy(g => g.Folio).Select(folio =>
                {
                    // Starts from a layout whose six counts are all zero, so the item's layout is
                    // exactly the sum of its guests' layouts.
                    var layout = new GuestsLayout(0, 0, 0, 0, 0, 0);
                    foreach (var guestFolio in folio)
                        layout.AddLayout(guestFolio.Layout.Model);
                    var first = folio.First();
                    return new SplitBookingRequestAccountItem(folio.Select(g => g.Guest.Model).ToArray(), first.ShareCoeffiecient, layout, first.Rate.Id);
                }).ToArray()
            };
            // On success the split model replaces the card's model and the card is marked changed.
            ExecuteConfirmableOperationWithModelUpdateOnError(
                c => new Operation<BookingModel>("Split reservations".Loc(), BookingService.SplitBookingAsync(request, c), true),
                m =>
                {
                    UpdateModel(m);
                    HasChanges = true;
                });
        }

        /// <summary>
        /// The editor writes the shares into this booking's timelines: applied they are saved,
        /// cancelled they are put back. A booking without a shared booking has no shares.
        /// </summary>
        private void CmdShareExecute()
        {
            // Without a shared booking there are no shared timelines to edit.
            if (Model.SharedBooking == null)
                return;
            // The current fractions are copied before the dialog opens, because the editor writes
            // into these same timeline objects.
            var timelines = Model.SharedBooking.SharedTimelines.SelectMany(st => st.Timelines).ToList();
            var shares = timelines.Select(t => t.PaymentShareFraction).ToList();
            var dialog = new ShareEditorDialogViewModel(new ShareEditorViewModel(Context, this));
            if (Context.ModalDialogService.ShowDialog(dialog) == true)
            {
                // Applied shares are saved at once together with the rest of the card.
                SaveModel(true);
                return;
            }
            // On cancel each timeline gets its old fraction back. This relies on both lists coming
            // from the same list in the same order.
            for (var i = 0; i < timelines.Count; i++)
                timelines[i].PaymentShareFraction = shares[i];
        }

        /// <summary>
        /// The card shows the shared booking again once the chosen reservation has joined it.
        /// </summary>
        private void CmdJoinToSharedBookingExecute()
        {
            // The candidates are filtered to this booking's property.
            var dialog = new JoinToSharedBookingDialogViewModel((BookingModuleViewModel)_navigationModel, Context, this,
                new BookingFilter { PropertyId = PropertyId });
            Context.ModalDialogService.ShowDialog(dialog);
            // Only a confirmed dialog goes on. Its SelectedItem is then the single reservation to
            // join.
            if (!dialog.Result)
                return;

            var request = new JoinBookingRequest(Model, new List<ReservationDto> { dialog.SelectedItem.Model }, dialog.PutOnExtraBed);
            ExecuteConfirmableOperationWithModelUpdateOnError(
                c => new Operation<BookingModel>("Join booking".Loc(), BookingService.JoinToSharedBookingAsync(request, c), true),
                m => ReloadModel(true));
        }

        #endregion

        /// <summary>
        /// Opens the stay editor; the change applies to the stay from the given period on, or to the
        /// whole stay when no period is given.
        /// </summary>
        public void EditStayInfo(BookingStayInfoPart part, BookingTimelineItemViewModel fromItem)
        {
            // The dialog edits a clone, so closing it without applying leaves Model.StayInfo as it
            // was.
            var newStayInfo = Model.StayInfo.Clone();
            var dialog = new BookingStayInfoViewModel(newStayInfo, Context, Model.Reservation.Id, Model.PropertyId,
                Model.Reservation.CompanyProfileId, Model.Reservation.PayingCompanyProfileId)
            {
                Title = "Change stay".Loc()
            };
            // A null range means the whole stay. Otherwise the range opens at the chosen period's
            // DateFrom and has no end, for example from the third night onwards.
            var applyDateRange = fromItem == null ? null : new OpenDateRange(fromItem.DateFrom, null);
            // Every Apply sends the original Model together with the dialog's edited copy. The
            // dialog closes only in the success callback, after the model has been replaced.
            dialog.ApplyExecute += (s, e) => ExecuteConfirmableOperationWithModelUpdateOnError(
                c => new Operation<BookingModel>("Change stay".Loc(),
                    BookingService.ChangeStayInfoAsync(new ChangeStayInfoRequest(Model, dialog.Model, applyDateRange, true), c), true),
                m =>
                {
                    UpdateModel(m);
                    HasChanges = true;
                    dialog.Close();
                });
            // IsActive is true only while the modal dialog is open. The dialog is given the
            // property's current date and DateTime.MaxValue as its bounds.
            dialog.IsActive = true;
            dialog.ShowDialog(Context.CurrentProperty.CurrentDate, DateTime.MaxValue);
            dialog.IsActive = false;
        }

        /// <summary>
        /// A new model is looked up by its GenericNo; any other model is loaded by its Id.
        /// </summary>
        protected override Operation<BookingModel> GetLoadOperation()
        {
            // A card opened by number has no id yet and is loaded by that number.
            if (Model.IsNew)
                return new Operation<BookingModel>("Reservation loading".Loc(), BookingService.GetReservationByGenericNoAsync(Model.GenericNo), true);

            return new Operation<BookingModel>("Reservation loading".Loc(), BookingService.GetReservationAsync(Model.Id), true);
        }

        /// <summary>
        /// The whole Model is sent together with the container that collects the confirmations the
        /// service asks for.
        /// </summary>
        protected override Operation<BookingModel> GetSaveOperation(NotificationContainer confirmations)
        {
            return new Operation<BookingModel>("Reservation saving".Loc(), BookingService.CreateOrUpdateAsync(Model, confirmations), true);
        }

        /// <summary>
        /// The base handling runs first, then a success notification is shown.
        /// </summary>
        protected override void OnModelSaved(BookingModel model)
        {
            base.OnModelSaved(model);
            Context.NotificationsManager.Show(NotificationLevel.Success, "Saving".Loc(), "Reservation was successfully saved".Loc());
        }

        protected override void OnModelUpdated()
        {
            // Making sure both lists exist lets the lazy guest and agent collections always be
            // built after an update.
            if (Model.Reservation.ReservationGuests == null)
                Model.Reservation.ReservationGuests = new List<ReservationGuest>();
            if (Model.Reservation.ReservationAgents == null)
                Model.Reservation.ReservationAgents = new List<ReservationAgent>();

            // Child view models are built again from the new model on their next read.
            ModelMap = new ModelMap();
            _stayInfo = null;
            _timeline = null;
            _reservationGuests = null;
            _reservationAgents = null;
            _splitReservations = null;
            _companyProfileId = null;
            _payingCompanyProfileId = null;
            _quotaInfo = null;
            _customFieldValues = null;
            // Clearing the choice makes SelectedGuest fall back to the main guest of the new
            // model.
            _selectedGuest = null;

            // The base runs after the caches are cleared, so any rereads it causes build children
            // from the new model.
            base.OnModelUpdated();
        }

        public override void UpdateModel(BookingModel newModel)
        {
            base.UpdateModel(newModel);

            // The folio view model stays the same instance, so the folio tab keeps its state; its
            // model swap is not counted as a user change.
            if (_folio != null && newModel.Folio != null)
            {
                // If the new model has no folio, the existing folio view model keeps its old
                // model.
                ChangesAndErrorsTracker.RemoveObjects(_folio);
                _folio.UpdateModel(newModel.Folio);
                ChangesAndErrorsTracker.AddObjects(_folio);
            }
        }

        /// <summary>
        /// The base gets the first chance. Only a notification it does not handle is matched here
        /// by its id.
        /// </summary>
        public override NotificationsWizardStepViewModel GetStep(Notification notification, NotificationContainer notificationContainer, object extraData = null)
        {
            var step = base.GetStep(notification, notificationContainer);
            if (step != null)
                return step;

            // Notification ids are compared with the enum member names, so renaming a member
            // breaks the match.
            if (notification.Id == FolioNotificationType.CheckFolioIsBalanced.ToString())
                return new BookingBalanceStepViewModel(this);

            if (notification.Id == BookingNotificationType.CancelReasonConfirmation.ToString())
                return new NotificationsWizardStepViewModel { Content = new CancellationReasonStepViewModel(Model, Dictionaries) };

            if (notification.Id == BookingNotificationType.WaitListConfirmation.ToString())
                return new NotificationsWizardStepViewModel { Content = new WaitListWizardStepViewModel(this) };

            if (notification.Id == BookingNotificationType.CreateAutoTransferInstruction.ToString())
                return new AddAutoTransferInstructionStepViewModel(Model);

            if (notification.Id == BookingNotificationType.ChangeAutoTransferInstruction.ToString())
                return new ChangeAutoTransferInstructionStepViewModel(Model);

            // Any remaining notification is left to the clients module steps.
            return new ClientsModuleStepsBuilder().GetStep(notification, notificationContainer, Context);
        }

        #region Implementation of IFolioOwnerViewModel

        IHasFolio IFolioOwnerViewModel<BookingFolioViewModel>.Model => Model;

        /// <summary>
        /// Folio operations hand back an IHasFolio, which for this card is always a BookingModel.
        /// </summary>
        public void UpdateModel(IHasFolio model)
        {
            // Passing any other IHasFolio type throws InvalidCastException at this cast.
            UpdateModel((BookingModel)model);
        }

        public string GetRecipientEmail()
        {
            // Gives null when the reservation has no guests or the main guest has no email.
            return MainGuest?.Email;
        }

        #endregion
    }
}
