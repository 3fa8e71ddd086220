/*
 * Wraps one room (lodging) reservation inside a group-booking event so the desktop UI can edit it,
 * and keeps its dates, room, rate, discount, guests and set-up times in step with a priced stay
 * transaction in the group booking's folio. Most pricing inputs go through setters that call
 * ValidateEditing first, write the entity, reprice through the booking service and, for dates,
 * room, event type and set-up times, publish LodgingReservationChangedEvent. Repricing discards
 * any manual price, then creates a scheduled transaction in the folio's default pocket or updates
 * the existing one, and refreshes the folio view model from its own model. A manual price goes
 * through a dialog and SetPrice, which asks the folio service for the included tax. The view model
 * also lists, adds and deletes the service items linked to this reservation.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.ServiceModel;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using Torvitro.HMS.BL.Contracts.Folio;
using Torvitro.HMS.BL.Contracts.Groups;
using Torvitro.HMS.BL.Contracts.Rates;
using Torvitro.HMS.BL.Contracts.Services;
using Torvitro.HMS.Desktop.BookingModule.Events.ChangeLodgingPrice;
using Torvitro.HMS.Desktop.Common.Accounting.Services;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.Shared;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Security;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;
using Prism.Commands;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Desktop.BookingModule.Events
{
    /// <summary>
    /// Model is the LodgingReservation entity; the parent event view model supplies the group
    /// booking, its property and folio, and the context supplies the booking service, dialogs and
    /// event aggregator.
    /// </summary>
    public class LodgingReservationViewModel : ContextAwareViewModel<LodgingReservation>
    {
        /// <summary>
        /// Every folio access goes through _eventViewModel.GroupBooking.Folio, so repricing and
        /// service commands depend on the parent event having a group booking.
        /// </summary>
        private readonly GroupBookingEventViewModel _eventViewModel;
        private readonly BookingModuleViewModelContext _context;

        private ICommand _cmdEditStayPrice;
        /// <summary>
        /// Lazily built from Model.LocalCurrencyAmount; setting it to null makes the next read
        /// rebuild it from the entity, which is how UpdatePrice and SetPrice refresh the displayed
        /// amount.
        /// </summary>
        private MoneyViewModel _localCurrencyAmount;
        /// <summary>
        /// Same lazy cache for the original (rate-derived) amount; UpdatePrice clears it directly
        /// because OriginalLocalCurrencyAmount has no setter.
        /// </summary>
        private MoneyViewModel _originalLocalCurrencyAmount;
        private ObservableCollection<NamedCommand> _commands;
        private ICollectionView _availableServices;
        private RoomTypeSeatingViewModel _seating;
        private ICommand _cmdEditDuration;

        /// <summary>
        /// Rows the user selected in the services grid; kept out of change and error tracking, and
        /// each change re-evaluates command availability.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollection<ServiceViewModel> SelectedServices { get; set; } = new ObservableCollection<ServiceViewModel>();

        public LodgingReservationViewModel(LodgingReservation model, GroupBookingEventViewModel eventViewModel, BookingModuleViewModelContext context)
            : base(context)
        {
            // Both fields are assigned before UpdateModel(model) runs in the constructor.
            _eventViewModel = eventViewModel;
            _context = context;
            UpdateModel(model);
            // Subscribed after UpdateModel, so the delete command starts disabled until a service
            // row is selected.
            SelectedServices.CollectionChanged += SelectedItems_CollectionChanged;
        }

        /// <summary>
        /// Re-raises CanExecute on each command; the Rate and Room setters also call this with null
        /// arguments so the add command notices a rate or room being set.
        /// </summary>
        private void SelectedItems_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            foreach (var command in Commands)
            {
                command.RaiseCanExecuteChanged();
            }
        }

        /// <summary>
        /// With no room this gives the localized "Lodging reservation" text followed by the
        /// start–end range.
        /// </summary>
        public string SimpleTitle => $"{Room?.Name ?? SimpleLocalizerMixin.Loc("Lodging reservation")} {new DateRange(StartDate, EndDate)}";

        /// <summary>
        /// Day, full month name and weekday of the start date, formatted with the current culture.
        /// </summary>
        public string DateStr => Model.StartDate.ToString("dd MMMM, dddd");

        /// <summary>
        /// A reservation without a transaction counts as editable; once the transaction has a
        /// PostedDate every setter that calls ValidateEditing throws.
        /// </summary>
        public bool IsEditingAllowed => Transaction?.PostedDate == null;

        /// <summary>
        /// A posted transaction still allows deletion when its correction kind is Counter.
        /// </summary>
        public bool IsDeleteEnable => IsEditingAllowed || Transaction?.CorrectionKind == CorrectionKind.Counter;

        public long Id => Model.Id;

        public EventTypeViewModel EventType
        {
            get
            {
                return Dictionaries.EventType.Get(Model.EventTypeId);
            }
            set
            {
                // Throws FaultException when the transaction is posted, so the entity is left
                // untouched.
                ValidateEditing();
                Model.EventTypeId = value?.Id;
                OnPropertyChanged();
                // Publishes the entity itself so other views can react; the guests, rate, discount
                // and notes setters do not publish this event.
                _context.EventAggregator.GetEvent<LodgingReservationChangedEvent>().Publish(Model);
            }
        }

        public int GuestsCount
        {
            get
            {
                return Model.GuestsCount;
            }
            set
            {
                ValidateEditing();
                // Returning on an unchanged value avoids a repricing call, which would also wipe a
                // manual price.
                if (Model.GuestsCount == value)
                {
                    return;
                }
                Model.GuestsCount = value;
                UpdatePrice();
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Requests the stay price for the current dates, guest count, rate, room type, discount
        /// and folio tax scheme, then resets the reservation to that price and clears any manual
        /// override (reason, user, date). The result is matched by Rate?.Id and then
        /// Room?.RoomTypeId; when nothing matches, the amounts and CurrencyId become zero and the
        /// unavailability reason falls back to the localized "choose applicable rate" text.
        /// </summary>
        public void UpdatePrice()
        {
            // Without a rate the charge unit defaults to Hour; the whole GuestsCount goes into the
            // first GuestsLayout slot and the other five are zero.
            RatesRequest request = RatesRequest.Build(_eventViewModel.Model.PropertyId, new Entities.Shared.BookingDateRange(Model.StartDate, Model.EndDate, Rate?.StayChargeUnit ?? Entities.Dictionaries.StayChargeUnit.Hour), false, 1, new GuestsLayout(GuestsCount,0,0,0,0,0), discountId: Discount?.Id);
            if (Rate != null)
            {
                request.RateIds = new[] {Rate.Id};
            }
            if (Room != null)
            {
                request.RoomTypeIds = new[] {Room.RoomTypeId};
            }
            // Uses the folio's tax scheme so that the included tax in the quote matches the folio
            // the transaction will join.
            request.TaxSchemeId = _eventViewModel.GroupBooking.Folio.TaxSchemaId;
            var roomPricing = _context.BookingService.GetPricing(request).Rates.FirstOrDefault(r => r.RateId == Rate?.Id);
            var priceItem = roomPricing?.Details?.FirstOrDefault(d => d.RoomTypeId == Room?.RoomTypeId);

            // Original and current amounts are set to the same fresh price, so a later SetPrice
            // can tell a real override from a revert.
            Model.OriginalLocalCurrencyAmount = Model.LocalCurrencyAmount = priceItem?.TotalStayLocalPrice?.Amount ?? decimal.Zero;
            Model.OriginalAmount = Model.Amount = priceItem?.TotalStayPrice?.Amount ?? decimal.Zero;            

            Model.RateChangeReasonId = null;
            Model.PriceModifiedUserId = null;
            Model.PriceModifiedDate = null;
            Model.CurrencyId = priceItem?.TotalStayPrice?.CurrencyId ?? 0;
            // The transaction is synchronized before the cached money view models are reset.
            UpdateTransaction(priceItem);

            // The setter runs ValidateEditing, so on a posted reservation this step throws
            // FaultException after the entity amounts above have already been written.
            LocalCurrencyAmount = null;
            _originalLocalCurrencyAmount = null;
            OnPropertyChanged(nameof(OriginalLocalCurrencyAmount));
            Model.UnavailabilityReason = priceItem?.UnavailabilityReasonDetails ?? SimpleLocalizerMixin.Loc("The amount not specified in rate, choose applicable rate.");            
        }

        /// <summary>
        /// With no price item nothing happens. With no transaction a new one is created and added
        /// to its pocket, unless it can't be built or its amount is zero. An existing one is
        /// updated only when its total changes. Either way the tax definition is then set and the
        /// folio view is refreshed.
        /// </summary>
        private void UpdateTransaction(RoomPricingForRoomType priceItem)
        {
            if (priceItem == null)
            {
                return;
            }
            if (Transaction == null)
            {
                var transaction = CreateLodgingStayTransaction(priceItem);
                if (transaction == null || transaction.Amount == decimal.Zero)
                {
                    return;
                }
                Transaction = transaction;
                AddTransactionToPocket(transaction);
            }
            else
            {
                // Example: existing Amount 1200 and new total 1200 returns here, so local,
                // before-discount and tax fields are kept and the folio is not refreshed.
                if (priceItem.TotalStayPrice?.Amount == Transaction.Amount)
                {
                    return;
                }
                Transaction.ScheduledDate = StartDate;
                Transaction.Amount = priceItem.TotalStayPrice?.Amount ?? decimal.Zero;
                Transaction.AmountBeforeDiscount = priceItem.TotalStayPriceBeforeDiscount?.Amount ?? decimal.Zero;
                Transaction.LocalCurrencyAmount = priceItem.TotalStayLocalPrice?.Amount ?? decimal.Zero;
                Transaction.LocalCurrencyAmountBeforeDiscount =
                    priceItem.TotalStayLocalPriceBeforeDiscount?.Amount ?? decimal.Zero;
                Transaction.IncludedTaxAmount = priceItem.TotalStayLocalIncludedTax;
            }

            // Takes the first tax definition of the transaction code for the folio's tax scheme at
            // the current time, or null when there is none.
            Transaction.IncludedTaxTransactionDefinitionId = Dictionaries.TransactionCode.Get(Transaction.TransactionCodeId).Model.GetTaxDefinitions(_eventViewModel.GroupBooking.Folio.TaxSchema.Id, DateTime.Now)?.FirstOrDefault();
            // Rebuilding the folio view model from its own model makes the added or changed
            // transaction visible in the folio.
            _eventViewModel.GroupBooking.Folio.UpdateModel(_eventViewModel.GroupBooking.Folio.Model);
        }

        /// <summary>
        /// Returns null unless the rate has a stay transaction code and a room is chosen. The new
        /// transaction is scheduled, has quantity one and uses the local currency for both currency
        /// ids. With no default pocket FolioPocketId is 0, and AddTransactionToPocket adds it only
        /// to a pocket with that id.
        /// </summary>
        private Transaction CreateLodgingStayTransaction(RoomPricingForRoomType priceItem)
        {
            if (Rate?.StayTransactionCode == null || Room == null) return null;
            return new Transaction
            {
                Name = Rate.Name,
                TransactionCodeId = Rate.StayTransactionCode.Id,
                ScheduledDate = StartDate,
                Amount = priceItem.TotalStayPrice?.Amount ?? decimal.Zero,
                LocalCurrencyAmount = priceItem.TotalStayLocalPrice?.Amount ?? decimal.Zero,
                AmountBeforeDiscount = priceItem.TotalStayPriceBeforeDiscount?.Amount ?? decimal.Zero,
                LocalCurrencyAmountBeforeDiscount =
                    priceItem.TotalStayLocalPriceBeforeDiscount?.Amount ?? decimal.Zero,
                LocalCurrencyId = LocalCurrencyId,
                TransactionCurrencyId = LocalCurrencyId,
                IncludedTaxAmount = priceItem.TotalStayLocalIncludedTax,
                Quantity = decimal.One,
                Status = (EntityEnum<TransactionStatus>)TransactionStatus.Scheduled,
                PropertyId = _eventViewModel.GroupBooking.PropertyId,
                FolioPocketId = _eventViewModel.GroupBooking.Folio.DefaultPocket?.Id ?? 0,
            };
        }

        /// <summary>
        /// The same Transaction object is also held in the folio pocket's list after creation, so
        /// edits made through this property appear in the folio.
        /// </summary>
        public Transaction Transaction
        {
            get
            {
                return Model.Transaction;
            }
            set
            {
                if (Model.Transaction == value)
                {
                    return;
                }
                Model.Transaction = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Looks up the pocket by the transaction's FolioPocketId; when none matches, the
        /// transaction stays only on the reservation. A missing Transactions list is created first.
        /// </summary>
        private void AddTransactionToPocket(Transaction transaction)
        {
            var folioPocket = _eventViewModel.GroupBooking.Folio.Pockets.FirstOrDefault(p => p.Id == transaction?.FolioPocketId);

            if (folioPocket == null)
            {
                return;
            }

            if (folioPocket.Model.Transactions == null)
            {
                folioPocket.Model.Transactions = new List<Transaction>();
            }

            folioPocket.Model.Transactions.Add(transaction);
        }

        /// <summary>
        /// Applies a manual stay price. On a posted transaction it shows an error notification and
        /// returns instead of throwing. A new amount needs a reason. No amount, or one equal to the
        /// original, reverts: original 1000 and new 1000 clears the reason even though one was
        /// given. Original 1000, new 850 and reason 3 stores 850, reason 3, the current user and
        /// now; Model.Amount is not changed in that branch.
        /// </summary>
        private void SetPrice(long? priceChangeReasonId, decimal? newLocalCurrencyAmount)
        {
            if (!IsEditingAllowed)
            {                
                Context.NotificationsManager.Show(Quirco.Common.Mvvm.Notifications.NotificationLevel.Error, SimpleLocalizerMixin.Loc("Unable to set price"), SimpleLocalizerMixin.Loc("Transaction is already processed"));
                return;
            }
            if (newLocalCurrencyAmount.HasValue && !priceChangeReasonId.HasValue)
            {
                throw new ArgumentException("priceChangeReasonId", "Price change reason should be specified when new amount is set");
            }
            if (!newLocalCurrencyAmount.HasValue || newLocalCurrencyAmount == Model.OriginalLocalCurrencyAmount)
            {                
                Model.RateChangeReasonId = null;
                Model.PriceModifiedUserId = null;
                Model.PriceModifiedDate = null;
                // The ?? fallbacks keep the current amounts when no original was ever stored.
                Model.LocalCurrencyAmount = Model.OriginalLocalCurrencyAmount ?? Model.LocalCurrencyAmount;
                Model.Amount = Model.OriginalAmount ?? Model.Amount;
            }
            else
            {
                Model.LocalCurrencyAmount = newLocalCurrencyAmount.Value;
                Model.RateChangeReasonId = priceChangeReasonId;
                Model.PriceModifiedUserId = Context.SecurityContext.CurrentPrincipal.UserId;
                Model.PriceModifiedDate = DateTime.Now;                
            }
            // ValidateEditing in this setter passes because editing was checked on entry; the null
            // makes the amount rebuild from the entity.
            LocalCurrencyAmount = null;            
            OnPropertyChanged(nameof(OriginalLocalCurrencyAmount));
            OnPropertyChanged(nameof(RateChangeReason));
            OnPropertyChanged(nameof(StayPriceModified));
            // Passing null follows the INotifyPropertyChanged rule that every property changed, so
            // all bindings re-read.
            OnPropertyChanged(null);
            // Marks the view model dirty so the manual price is saved.
            HasChanges = true;
            // Without a bill line only the reservation amounts change.
            if (Transaction == null)
            {
                return;
            }
            // The manual amount is in local currency, so it is copied to both amounts and the
            // transaction currency is aligned to the local one.
            Transaction.LocalCurrencyAmount = Model.LocalCurrencyAmount;
            Transaction.Amount = Model.LocalCurrencyAmount;
            Transaction.TransactionCurrencyId = Transaction.LocalCurrencyId;

            // A throwaway folio holding only this transaction under the group folio's tax scheme
            // lets the folio service compute tax for this line alone; only IncludedTaxAmount is
            // copied back.
            var wrapper = new FolioWrapper(new Folio
            {
                TaxSchemaId = _eventViewModel.GroupBooking.Folio.Model.TaxSchemaId,
                Pockets = new List<FolioPocket>
                {
                    new FolioPocket
                    {
                        Transactions = new List<Transaction>
                        {
                            Transaction
                        }
                    }
                }
            });

            var transactionWithTax = _eventViewModel.GroupBooking.Folio.FolioService.UpdateTransactionTaxes(wrapper).Model.Folio.AllTransactions().FirstOrDefault();
            if (transactionWithTax != null)
            {
                Transaction.IncludedTaxAmount = transactionWithTax.IncludedTaxAmount;
            }
            // Refreshes the folio view so the new amount and tax are shown.
            _eventViewModel.GroupBooking.Folio.UpdateModel(_eventViewModel.GroupBooking.Folio.Model);
        }

        /// <summary>
        /// Created once. It needs the Booking_ChangeStayPrice permission and is enabled only while
        /// the transaction is unposted.
        /// </summary>
        public ICommand CmdEditStayPrice
        {
            get
            {
                return _cmdEditStayPrice ?? (_cmdEditStayPrice = new NamedCommand(SimpleLocalizerMixin.Loc("CmdEditStayPrice"), new DelegateCommand<bool?>(CmdEditStayPriceExecute, CmdEditPriceCanExecute))
                    .WithExecutePermissions(TorvitroPermission.Booking_ChangeStayPrice));

            }
        }

        private bool CmdEditPriceCanExecute(bool? arg)
        {
            return IsEditingAllowed;
        }

        private void CmdEditStayPriceExecute(bool? inCurrency)
        {
            // The dialog edits the request object in place and starts from the current local
            // amount; on confirm its ReasonId and NewPrice are passed to SetPrice.
            var request = new ChangeLodgingPriceRequest() { NewPrice = Model.LocalCurrencyAmount };
            var dialogModel = new ChangeLodgingPriceViewModel(request, Context);
            if (Context.ModalDialogService.ShowDialog(dialogModel))
            {
                SetPrice(request.ReasonId, request.NewPrice);
            }
        }

        /// <summary>
        /// A price counts as modified exactly while a change reason is stored; UpdatePrice and a
        /// revert in SetPrice clear it.
        /// </summary>
        public bool StayPriceModified => Model.RateChangeReasonId.HasValue;

        public ManualRateChangeReasonViewModel RateChangeReason => Dictionaries.ManualRateChangeReason.Get(Model.RateChangeReasonId);

        public UserViewModel PriceModifiedUser => Dictionaries.User.Get(Model.PriceModifiedUserId);

        public DateTime? PriceModifiedDate => Model.PriceModifiedDate;

        /// <summary>
        /// Moving the start keeps the duration and the set-up offset. Example: 10:00–12:00 with 30
        /// assembly minutes moved to 14:00 becomes 14:00–16:00 with AssemblyStart 13:30. The
        /// EndDate setter also reprices and publishes, so one start change prices and publishes
        /// twice.
        /// </summary>
        public DateTime StartDate { 
            get { return Model.StartDate; }
            set { 
                ValidateEditing();
                // Duration is taken before StartDate changes; reading it afterwards would give the
                // wrong span.
                var duration = Model.EndDate - Model.StartDate;
                Model.StartDate = value;
                Model.AssemblyStart = Model.StartDate.AddMinutes(-Model.AssemblyTimeMinutes);
                EndDate = StartDate.Add(duration);
                UpdatePrice();
                OnPropertyChanged();
                _context.EventAggregator.GetEvent<LodgingReservationChangedEvent>().Publish(Model);
            }
        }

        public DateTime EndDate { 
            get { return Model.EndDate; }
            set { 
                ValidateEditing();
                Model.EndDate = value;
                // Teardown follows the end. Example: end 18:00 with 45 disassembly minutes gives
                // DisassemblyEnd 18:45.
                Model.DisassemblyEnd = Model.EndDate.AddMinutes(Model.DisassemblyTimeMinutes);
                UpdatePrice();
                OnPropertyChanged();
                _context.EventAggregator.GetEvent<LodgingReservationChangedEvent>().Publish(Model);
            }
        }

        public string DateRangeStr => DateTimeFormatter.GetDateTimeSpan(StartDate, EndDate);

        /// <summary>
        /// The full span includes set-up before the stay and teardown after it.
        /// </summary>
        public string DateRangeFullStr => DateTimeFormatter.GetDateTimeSpan(Model.AssemblyStart, Model.DisassemblyEnd);

        [AffectedByProperties(nameof(StartDate), nameof(EndDate))]
        public string StayDurationString => DateTimeFormatter.GetDuration(Model.EndDate - Model.StartDate);  

        /// <summary>
        /// Reprices only when the rate id changes; null stores RateId 0. It then refreshes command
        /// state because adding services needs a rate.
        /// </summary>
        [ChildViewModel]
        public RateViewModel Rate
        {
            get { return Dictionaries.Rate.Get(Model.RateId); }
            set
            {
                ValidateEditing();
                if (value != null && Model.RateId == value.Id)
                {
                    return;
                }
                Model.RateId = value?.Model.Id ?? 0;
                OnPropertyChanged();

                UpdatePrice();
                SelectedItems_CollectionChanged(null, null);
            }
        }

        /// <summary>
        /// Null clears the discount id; any change reprices, but no change event is published.
        /// </summary>
        [ChildViewModel]
        public DiscountViewModel Discount
        {
            get { return Dictionaries.Discount.Get(Model.DiscountId); }
            set
            {
                ValidateEditing();
                if (value != null && Model.DiscountId == value.Id)
                {
                    return;
                }
                Model.DiscountId = value?.Model.Id;
                OnPropertyChanged();

                UpdatePrice();
            }
        }

        public string Notes
        {
            get { return Model.Notes; }
            // Notes don't affect price, so only editing is validated.
            set { ValidateEditing();
                Model.Notes = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Wraps the entity amount in the current property's local currency. The setter only
        /// replaces the cached wrapper and leaves the entity amount unchanged.
        /// </summary>
        public MoneyViewModel LocalCurrencyAmount
        {
             get
            {
                return _localCurrencyAmount ??
                       (_localCurrencyAmount =
                           new MoneyViewModel(Dictionaries, Model.LocalCurrencyAmount,
                               Context.CurrentProperty.LocalCurrencyId));
            }
            set
            {
                ValidateEditing();
                _localCurrencyAmount = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Falls back to the current amount when no original amount is stored.
        /// </summary>
        public MoneyViewModel OriginalLocalCurrencyAmount => _originalLocalCurrencyAmount ?? (_originalLocalCurrencyAmount = new MoneyViewModel(Dictionaries, Model.OriginalLocalCurrencyAmount ?? Model.LocalCurrencyAmount, Context.CurrentProperty.LocalCurrencyId));

        /// <summary>
        /// The room id is written before Seating is cleared, so any repricing triggered by clearing
        /// the seating already uses the new room. Clearing the seating is needed because seatings
        /// belong to the room type.
        /// </summary>
        [ChildViewModel]
        public RoomViewModel Room
        {
            get { return Dictionaries.Room.Get(Model.RoomId); }
            set
            {
                ValidateEditing();
                if (value != null && Model.RoomId == value.Id)
                {
                    return;
                }
                Model.RoomId = value.Model.Id;
                Seating = null;
                UpdatePrice();
                SelectedItems_CollectionChanged(null, null);
                OnPropertyChanged();
                _context.EventAggregator.GetEvent<LodgingReservationChangedEvent>().Publish(Model);
            }
        }

        /// <summary>
        /// Guard called first by each editing setter; the localized message is raised as a
        /// FaultException.
        /// </summary>
        private void ValidateEditing()
        {
            if (!IsEditingAllowed)
            {
                throw new FaultException(SimpleLocalizerMixin.Loc("Lodging transaction posted"));
            }
        }

        /// <summary>
        /// Service items from the folio whose LodgingReservation equals this reservation's entity,
        /// compared with Equals.
        /// </summary>
        public IEnumerable<ServiceViewModel> Services => _eventViewModel.GroupBooking.Folio.Services.Items.Where(s => s.Model.LodgingReservation != null && s.Model.LodgingReservation.Equals(this.Model));

        /// <summary>
        /// Two commands for the services grid: add a service item and delete the selected ones.
        /// </summary>
        private IEnumerable<NamedCommand> InitializeCommands()
        {
            yield return new NamedCommand(SimpleLocalizerMixin.Loc("Add service item"), new DelegateCommand(CmdAddServiceItemExecute, CmdAddServiceItemCanExecute)).WithKind(CommandKind.AddNew).WithIcon("\uf067");
            yield return new NamedCommand(SimpleLocalizerMixin.Loc("Delete"), new DelegateCommand(CmdDeleteServiceExecute, CmdDeleteServiceCanExecute)).WithIcon("\uf014").WithKind(CommandKind.DeleteSelected);
        }

        /// <summary>
        /// The dialog comes from the folio. On confirm the item is linked to this reservation and
        /// added to the folio. Services is re-notified whether or not the dialog was confirmed.
        /// </summary>
        private void CmdAddServiceItemExecute()
        {
            ServiceItemAddViewModel request = _eventViewModel.GroupBooking.Folio.BuildServiceItemAddViewModel();
            MapServiceItemAdd(request);
            if (request != null && Context.ModalDialogService.ShowDialog(request))
            {
                request.ServiceItem.LodgingReservation = this.Model;
                _eventViewModel.GroupBooking.Folio.AddServiceItem(request.ServiceItem);
            }

            OnPropertyChanged(nameof(Services));
        }

        /// <summary>
        /// Prefills the add dialog with a title label, the stay range and times in the rate's
        /// charge unit, the reservation's available services without further filtering, and the
        /// event's equipment discount. Rate is dereferenced here; the add command is enabled only
        /// when Rate and Room are set.
        /// </summary>
        private void MapServiceItemAdd(ServiceItemAddViewModel request)
        {
            request.SecondaryCommands = new ObservableCollection<Control>()
            {
                new Label()
                {
                    Content = SimpleTitle,
                    FontSize = 16
                }
            };
            request.DateFrom = new TimelineRepresentation(new Entities.Shared.StayDateRange(StartDate, StartDate), Rate.StayChargeUnit);
            request.DateTo = new TimelineRepresentation(new Entities.Shared.StayDateRange(EndDate, EndDate), Rate.StayChargeUnit);
            request.ServiceItem.TimeStart = StartDate.TimeOfDay;
            request.ServiceItem.TimeEnd = EndDate.TimeOfDay;
            request.ServiceItemsPreSet = AvailableServices;
            request.FilterSourceCollection = false;
            request.ServiceItem.Discount = _eventViewModel.EquipmentDiscount;
        }

        /// <summary>
        /// Adding requires a folio, a rate (for the charge unit) and a room (for
        /// AvailableServices).
        /// </summary>
        private bool CmdAddServiceItemCanExecute()
        {
            return _eventViewModel.GroupBooking.Folio != null && Rate != null && Room != null;
        }

        private bool CmdDeleteServiceCanExecute()
        {
            return SelectedServices.Any();
        }

        /// <summary>
        /// Sends the models of all selected services to the folio service in one request, run
        /// through the task manager; OwnerUpdated then applies the returned response to the folio.
        /// </summary>
        private void CmdDeleteServiceExecute()
        {
            var request =
                new DeleteServiceRequest(
                    SelectedServices.Select(itm => itm.Model).ToArray());
            Context.TaskManager.Execute(new Operation<FolioOperationResponse>(
                SimpleLocalizerMixin.Loc("Deleting service(s)"),
                _eventViewModel.GroupBooking.Folio.FolioService.DeleteServiceItemAsync(
                    new FolioServiceRequest<DeleteServiceRequest>(Context.CurrentProperty.Id,
                        _eventViewModel.GroupBooking.Folio.Owner.Model, request)), false),
                m =>
                {
                    _eventViewModel.GroupBooking.Folio.OwnerUpdated(m);
                });
        }

        [UiAspect]
        public ObservableCollection<NamedCommand> Commands {
            // Commands are created once, on first read.
            get { return _commands ?? (_commands = new ObservableCollection<NamedCommand>(InitializeCommands())); }
            set { _commands = value; OnPropertyChanged(); }
        }

        /// <summary>
        /// Built on first read and then cached, so a later room change does not rebuild it; Room
        /// must be set at that first read.
        /// </summary>
        public ICollectionView AvailableServices
        {
            get
            {
                if (_availableServices == null)
                {
                    // Variants of the equipment service items attached to the room's room type.
                    var serviceItemsForRoomType = Room.RoomType.RoomTypeEquipments.Select(e => e.ServiceItem)
                        .SelectMany(si => si.ServiceVariants);
                    // Active, undeleted groups that are not the system equipment group and whose
                    // ApplicableFolioTypes contains the numeric value of FolioType.Lodging as
                    // text.
                    var applicableServiceGroupsCodes = Dictionaries.ServiceGroup.Where(sg => sg.IsActive && !sg.DeletedDate.HasValue && sg.SystemCode != ServiceGroup.SysEquipment && (sg.ApplicableFolioTypes?.Any() ?? false) && sg.ApplicableFolioTypes.Contains(((int)FolioType.Lodging).ToString())).Select(sg => sg.Code);
                    // Variants of active, undeleted service items whose group code is in that
                    // list.
                    var serviceItems =
                        Dictionaries.ServiceItem.Where(
                                si =>
                                    si.IsActive && !si.DeletedDate.HasValue &&
                                    applicableServiceGroupsCodes.Contains(si.ServiceGroup?.Code))
                            .SelectMany(si => si.ServiceVariants);                    
                    // Room-type variants come first and the group-based ones after; duplicates are
                    // not removed.
                    var serviceItemVariantViewModels = new List<ServiceItemVariantViewModel>(serviceItemsForRoomType);
                    serviceItemVariantViewModels.AddRange(serviceItems);
                    _availableServices = new CollectionViewSource {Source = serviceItemVariantViewModels}.View;
                }
                return _availableServices;
            }
        }

        /// <summary>
        /// Set-up time changes repricing and AssemblyStart and, like the dates, call
        /// ValidateEditing.
        /// </summary>
        public int AssemblyTimeMinutes
        {
            get { return Model.AssemblyTimeMinutes; }
            set
            {
                ValidateEditing();
                Model.AssemblyTimeMinutes = value;
                Model.AssemblyStart = Model.StartDate.AddMinutes(-value);
                UpdatePrice();
                OnPropertyChanged();
                _context.EventAggregator.GetEvent<LodgingReservationChangedEvent>().Publish(Model);
            }
        }
        /// <summary>
        /// Mirrors AssemblyTimeMinutes for teardown: it moves DisassemblyEnd from EndDate, reprices
        /// and publishes.
        /// </summary>
        public int DisassemblyTimeMinutes
        {
            get { return Model.DisassemblyTimeMinutes; }
            set
            {
                ValidateEditing();
                Model.DisassemblyTimeMinutes = value;
                Model.DisassemblyEnd = Model.EndDate.AddMinutes(value);
                UpdatePrice();
                OnPropertyChanged();
                _context.EventAggregator.GetEvent<LodgingReservationChangedEvent>().Publish(Model);
            }
        }

        /// <summary>
        /// The getter finds the room type's seating whose Id equals Model.SeatingId, with 0 used
        /// when no id is stored. The setter ignores the same instance before validating, fills
        /// GuestsCount only while it is 0, and copies the seating's set-up and teardown minutes,
        /// keeping the current ones when the seating is null. Those setters reprice, so one seating
        /// choice can run up to three pricing calls and publish two change events.
        /// </summary>
        public RoomTypeSeatingViewModel Seating
        {
            get
            {
                return _seating ??
                       (_seating = Room?.RoomType.Seatings?.FirstOrDefault(s => s.Id == (Model.SeatingId ?? 0)));
            }
            set
            {
                if (_seating == value)
                {
                    return;
                }
                ValidateEditing();
                _seating = value;
                Model.SeatingId = value?.Id;
                if (GuestsCount == 0)
                {
                    GuestsCount = value?.GuestsCount ?? 0;
                }
                AssemblyTimeMinutes = value?.AssemblyTimeMinutes ?? AssemblyTimeMinutes;
                DisassemblyTimeMinutes = value?.DisassemblyTimeMinutes ?? DisassemblyTimeMinutes;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Null when no room is chosen.
        /// </summary>
        [AffectedByProperties(nameof(Room))]
        public ObservableCollection<RoomTypeSeatingViewModel> AvailableSeatings => Room?.RoomType.Seatings;

        public ICommand CmdEditDuration
        {
            get
            {
                // Created once, with no CanExecute check; the execute method itself refuses
                // invalid ends.
                return _cmdEditDuration ?? (_cmdEditDuration = new DelegateCommand<bool?>(CmdEditDurationExecute));
            }
        }

        /// <summary>
        /// true lengthens the stay by one hour; false or null shortens it by one hour. The end must
        /// stay after the start: 10:00–11:00 shortened would give 10:00, so nothing changes.
        /// </summary>
        private void CmdEditDurationExecute(bool? obj)
        {
            var newEndDate = EndDate.AddHours(obj == true ? 1 : -1);
            if (newEndDate > StartDate)
            {
                EndDate = newEndDate;
            }
        }
    }
}
