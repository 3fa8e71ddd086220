/*
 * Collects distribution rows for a group quota. On apply, it loads room-type availability for the
 * property over the rows' combined dates and places each row's stays one by one. An
 * AllocationAvailabilityCalculator is asked whether a room is free and then told to block it, so
 * earlier rows take rooms first. The dialog closes only after the resulting quota items are saved.
 */
namespace Torvitro.HMS.Desktop.BookingModule.Allocation
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using BL.Contracts.Availability;
    using BL.Contracts.Booking.Availability;
    using BL.Contracts.Quotas;

    using Common.Booking;

    using Entities;
    using Entities.Dictionaries;
    using Entities.Shared;

    using Groups.Booking;

    using Prism.Commands;

    using Quirco.Common.Infrastructure.Operations;
    using Quirco.Common.Mvvm.Commands;
    using Quirco.Common.Mvvm.Dialogs;
    using Quirco.Common.Mvvm.Notifications;
    using Quirco.SimpleLocalizer;

    /// <summary>
    /// Mass distribution of a group's quota: each row asks for a number of stays of one length,
    /// the next starting the given interval of days after the previous one. On apply the stays are
    /// placed against the free rooms and added to the quota as contract items.
    /// </summary>
    public class QuotaItemAllocationViewModel : BaseModalDialogViewModel<bool?>
    {
        private readonly BookingModuleViewModelContext _context;
        private readonly GroupBookingQuotaViewModel _quota;
        private NamedCommand _cmdAddItem;

        public QuotaItemAllocationViewModel(BookingModuleViewModelContext context, GroupBookingQuotaViewModel quota)
            : base("Mass distribution".Loc())
        {
            _context = context;
            _quota = quota;
            Items = new ObservableCollection<AllocationItemViewModel>();
            // Statistic is computed on each read; this handler tells the view to re-read it
            // whenever rows are added or removed.
            Items.CollectionChanged += (s, e) => OnPropertyChanged(nameof(Statistic));

            WithButton("Distribute".Loc(), true, CommandKind.Apply, isDefault: true);
            WithButton("Cancel".Loc(), false, CommandKind.Cancel, isCancel: true);
        }

        public ObservableCollection<AllocationItemViewModel> Items { get; }

        /// <summary>
        /// Stays of the rows per company.
        /// </summary>
        public IEnumerable<AllocationStatistic> Statistic =>
            Items.GroupBy(i => i.Model.CompanyProfileId).Select(g => new AllocationStatistic(g.Key, (int)g.Sum(i => i.ReservationCount))).ToList();

        public NamedCommand CmdAddItem => _cmdAddItem ?? (_cmdAddItem =
            new NamedCommand("Add".Loc(), new DelegateCommand(CmdAddItemExecute)).WithKind(CommandKind.Create).WithIcon("\uF067", false));

        /// <summary>
        /// Index is 1-based from the current row count. The company is the quota's paying company
        /// when set, otherwise its own company.
        /// </summary>
        private void CmdAddItemExecute()
        {
            // A new row covers the quota's dates with one stay of one night.
            Items.Add(new AllocationItemViewModel(_context, new AllocationItem
            {
                Index = Items.Count + 1,
                DateFrom = _quota.ArrivalDate,
                DateTo = _quota.DepartureDate,
                Length = 1,
                ReservationCount = 1,
                ManNights = 1,
                CompanyProfileId = _quota.PayingCompanyProfileId ?? _quota.CompanyProfileId
            }, this));
        }

        protected override void CmdCloseDialogExecute(bool? result)
        {
            // Cancel, or apply with no rows, closes at once with the given result and sends
            // nothing.
            if (result != true || !Items.Any())
            {
                base.CmdCloseDialogExecute(result);
                return;
            }

            // One availability query covers every row, from the earliest row start to the latest
            // row end.
            var range = new DateRange(Items.Min(i => i.DateFrom), Items.Max(i => i.DateTo));
            // The dialog stays open while availability loads; Distribute then runs with the loaded
            // model.
            _context.TaskManager.Execute(
                new Operation<AvailabilityModel>("Loading availability matrix".Loc(),
                    _context.AvailabilityService.GetAvailabilityForRoomTypesAsync(new AvailabilityForRoomTypeRequest(_quota.Model.PropertyId, range)), false),
                availability => Distribute(availability));
        }

        private void Distribute(AvailabilityModel availability)
        {
            var calculator = new AllocationAvailabilityCalculator(availability, _context, _quota);
            // Counts stays that overrun their row's end date or find no free room; the count is
            // reported after saving.
            var notPlaced = 0;
            foreach (var item in Items)
            {
                for (var i = 0; i < item.ReservationCount; i++)
                {
                    // Stay i starts i × BetweenInterval days after the row start. For example,
                    // start on the 1st, Length 2, interval 3, three stays gives 1st–3rd, 4th–6th
                    // and 7th–9th. With DateTo on the 8th, the third stay ends past it and is
                    // counted as not placed.
                    var dateFrom = item.DateFrom.AddDays(i * item.BetweenInterval);
                    var stay = new BookingDateRange(dateFrom, dateFrom.AddDays(item.Length), StayChargeUnit.Night);
                    // A stay that runs past the row's dates or finds no free room is left out.
                    if (stay.DateTimeTo > item.DateTo || !calculator.CanBlock(stay, item.Model.RoomTypeId))
                    {
                        notPlaced++;
                        continue;
                    }

                    // Blocking updates the calculator, so later CanBlock checks, in this row and
                    // the rows after it, see that room as taken.
                    calculator.BlockDateRange(new VirtualReservation
                    {
                        BookingDateRange = stay,
                        RoomTypeId = item.Model.RoomTypeId,
                        RateId = item.Model.RateId,
                        QuotaCompanyId = item.Model.CompanyProfileId,
                        Layout = item.Layout
                    });
                }
            }

            // Everything the calculator gathered goes out in one request, even when some stays
            // were not placed.
            var quotaItems = calculator.GetQuotaItems().Select(q => q.Model).ToArray();
            _context.TaskManager.Execute(
                new Operation<Quota>("Mass distribution".Loc(),
                    _context.BookingService.QuotaAddItemsAsync(new QuotaAddItemsRequest(_quota.Model, quotaItems, true)), false),
                model =>
                {
                    // The dialog is closed only inside this success callback, after the quota
                    // takes the returned model and any warning is shown.
                    _quota.OnChangeBookingItemSuccess(model);
                    if (notPlaced > 0)
                    {
                        _context.NotificationsManager.Show(NotificationLevel.Warning, "Mass distribution".Loc(),
                            "Stays without free rooms: {0}".LocFormat(notPlaced));
                    }
                    base.CmdCloseDialogExecute(true);
                },
                _context.ExceptionHandler);
        }
    }
}
