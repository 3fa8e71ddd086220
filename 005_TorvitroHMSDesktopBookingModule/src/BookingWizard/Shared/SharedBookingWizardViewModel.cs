/*
 * Gathers a shared booking request in a card. The constructor seeds a one-night stay from the
 * property's current date, and a stay editor holds the room type, dates, rate and quota. Each
 * added guest item starts from the stay editor's rate, and all items receive the same private
 * event aggregator. On save, the stay editor's values and the guests are copied into the request,
 * which the booking service runs as a confirmable operation. On success, the resulting booking
 * opens in its own card.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.BL.Contracts.Booking.Shared;
using Torvitro.HMS.Desktop.BookingModule.Booking;
using Torvitro.HMS.Desktop.BookingModule.Commands;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Prism.Commands;
using Prism.Events;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.Common.Mvvm.Operations;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.BookingModule.BookingWizard.Shared
{
    /// <summary>
    /// Card that books several guests sharing one room type for one stay; each guest may arrive
    /// and leave at other times and have a rate and layout of its own. The server creates the
    /// shared booking and its card opens.
    /// </summary>
    public class SharedBookingWizardViewModel : CardViewModel<SharedBookingRequest>
    {
        private readonly BookingModuleViewModel _navigationModel;
        private readonly BookingModuleViewModelContext _context;
        /// <summary>
        /// Created per wizard and handed to every guest item, so events published through it reach
        /// only this wizard's items.
        /// </summary>
        private readonly IEventAggregator _eventAggregator = new EventAggregator();
        private NamedCommand _cmdAddItem;

        public SharedBookingWizardViewModel(BookingModuleViewModel navigationModel, BookingModuleViewModelContext context)
            : base(context.TaskManager, context.ModalDialogService)
        {
            _navigationModel = navigationModel;
            _context = context;

            var date = context.CurrentProperty.CurrentDate;
            // For a current date D the stay runs from D to D+1 and is charged by the night.
            var dateRange = new BookingDateRange(date, date.AddDays(1), StayChargeUnit.Night);
            // UpdateModel must set the request as Model before the stay editor below reads
            // Model.PropertyId.
            UpdateModel(new SharedBookingRequest
            {
                PropertyId = context.CurrentProperty.Id,
                BookingDateRange = dateRange,
                CreateAndSave = true
            });
            StayInfo = new BookingStayInfoViewModel(new BookingStayInfo { BookingDateRange = dateRange }, context, 0, Model.PropertyId);
            Items = new ObservableCollection<SharedBookingItemViewModel>();
        }

        public override string DisplayName => "SharedBookingWizard".Loc();

        [ChildViewModel]
        public BookingStayInfoViewModel StayInfo { get; }

        [ChildViewModel]
        public ObservableCollection<SharedBookingItemViewModel> Items { get; }

        public NamedCommand CmdAddItem => _cmdAddItem ?? (_cmdAddItem =
            new NamedCommand("Add guest".Loc(), new DelegateCommand(CmdAddItemExecute)).WithKind(CommandKind.Create).WithIcon("\uF067", false));

        private void CmdAddItemExecute()
        {
            // The guest's rate falls back to 0 while the stay editor has no rate yet, and the
            // guest starts as one adult. Each item gets the stay editor itself, so it can read the
            // current stay.
            Items.Add(new SharedBookingItemViewModel(_context, new SharedBookingItem
            {
                RateId = StayInfo.Model.RateId ?? 0,
                Layout = new GuestsLayout(GuestClassType.Adult, 1)
            }, StayInfo, _eventAggregator));
        }

        /// <summary>
        /// The stay editor reads availability and rates while the wizard is shown.
        /// </summary>
        protected override void OnActivated()
        {
            base.OnActivated();
            StayInfo.IsActive = true;
        }

        protected override void OnDeactivated()
        {
            base.OnDeactivated();
            StayInfo.IsActive = false;
        }

        /// <summary>
        /// The request takes the stay and the guests as they are at the moment of saving.
        /// </summary>
        public override void SaveModel(bool keepCardOpen = false, System.Action successCallback = null)
        {
            // The stay editor keeps a model separate from the request, so these fields must be
            // copied here. A field left out would go to the server with its value from
            // construction, or unset.
            Model.BookingDateRange = StayInfo.Model.BookingDateRange;
            Model.RoomTypeId = StayInfo.Model.RoomTypeId;
            Model.QuotaId = StayInfo.Model.QuotaId;
            // ToArray takes a snapshot of the guests; a wizard with no guests sends an empty
            // array.
            Model.Items = Items.Select(i => i.Model).ToArray();

            // The manager supplies the confirmations container c to the service call. Failures go
            // to the context's exception handler.
            new NotifyableOperationsManager<BookingModel>(TaskManager, ModalDialogService, null, this)
                .ExecuteConfirmableOperation(
                    c => new Operation<BookingModel>("Reservation saving".Loc(), _context.BookingService.ExecuteSharedBookingRequestAsync(Model, c), true),
                    booking =>
                    {
                        // Cleared before the booking card opens and the wizard may close, so the
                        // wizard no longer counts as changed.
                        HasChanges = false;
                        new OpenBookingCommand(_navigationModel, new BookingViewModel(_navigationModel, booking, _context, false)).Execute();
                        successCallback?.Invoke();
                        // With keepCardOpen the wizard stays open, still holding the request it
                        // just sent.
                        if (!keepCardOpen)
                            Close(true);
                    },
                    _context.ExceptionHandler);
        }
    }
}
