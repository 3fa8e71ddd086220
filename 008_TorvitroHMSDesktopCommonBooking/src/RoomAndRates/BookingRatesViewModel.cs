/*
 * Presents stay prices as a grid with one row per rate and one column per room type, and tracks
 * which cell (rate and room type pair) is selected. Rows are built lazily from the model's rates.
 * Columns are built from the first rate's room type list, and each column binds its cells by index
 * into a row's Details. Selecting a cell copies its room type and rate into RoomTypeId and RateId
 * and publishes the pair on the booking event aggregator. UpdateModel either rebuilds rows and
 * columns or refreshes the existing cells in place, then drops the daily breakdown so the next
 * read rebuilds it for the current rate and room type.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Torvitro.HMS.BL.Contracts.Rates;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Desktop.Common.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay;
using Torvitro.HMS.Desktop.Common.Booking.Events;
using Torvitro.HMS.Entities.Shared;
using Prism.Events;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Common.Booking.RoomAndRates
{
    public sealed class BookingRatesViewModel : ViewModel<StayPricingModel>
    {
        /// <summary>
        /// Receives a BookingRoomTypeAndRateChangedEvent each time a non-null cell is selected.
        /// </summary>
        private readonly IEventAggregator _bookingEventAggregator;

        public BookingRatesViewModel(ViewModelContext context, IEventAggregator bookingEventAggregator, long roomTypeId, long? rateId,
            StayPricingModel model, BookingStayInfoViewModel bookingStayInfoViewModel = null, bool localCurrency = true)
        {
            // Every field is assigned before UpdateModel runs, because that call already builds
            // rows and calls UpdateCell, which reads RoomTypeId and RateId. With Model still null,
            // this first call takes the reload path.
            _context = context;
            _bookingEventAggregator = bookingEventAggregator;
            _roomTypeId = roomTypeId;
            _rateId = rateId;
            _convertToLocalCurrency = localCurrency;
            _bookingStayInfoViewModel = bookingStayInfoViewModel;
            UpdateModel(model);
        }

        private readonly ViewModelContext _context;
        private readonly BookingStayInfoViewModel _bookingStayInfoViewModel;

        private ObservableCollection<ColumnDefinition> _columns;
        private RoomRateCell _currentCellValue;
        private ObservableCollection<DailyDetailsViewModel> _dailyDetailsViewModel;
        private long? _rateId;

        private long _roomTypeId;

        private ObservableCollection<RoomRateRow> _rows;

        public DictionaryRegistry Dictionaries
        {
            get
            {
                return this._context.Dictionaries;
            }
        }

        /// <summary>
        /// Built on first read and cached until ReloadModel or ConvertToLocalCurrency clears _rows.
        /// Prioritized rows come first because false sorts before true, and ties are ordered by
        /// ascending Rate.SortOrder. For example, a non-prioritized rate with SortOrder 1 and a
        /// prioritized one with SortOrder 5 come out as 5, then 1.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollection<RoomRateRow> Rows
        {
            get
            {
                return this._rows
                       ?? (this._rows = new ObservableCollection<RoomRateRow>(
                               this.Model.Rates.Select(r =>
                               {
                                   return new RoomRateRow(this, this._context, r);
                               }).OrderBy(r => !r.IsPrioritized).ThenBy(r => r.Rate.SortOrder)));
            }
        }

        /// <summary>
        /// Cached like Rows, and null when the model has no rates.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollection<ColumnDefinition> Columns
        {
            get
            {
                return this._columns
                       ?? (this._columns = this.InitializeColumns());
            }
        }

        public long RoomTypeId
        {
            get
            {
                return this._roomTypeId;
            }
            set
            {
                this._roomTypeId = value;
                this.OnPropertyChanged(nameof(this.RoomTypeId));
            }
        }

        public long? RateId
        {
            get
            {
                return this._rateId;
            }
            set
            {
                this._rateId = value;
                this.OnPropertyChanged(nameof(this.RateId));
            }
        }

        public RoomRateCell CurrentCellValue
        {
            get
            {
                return this._currentCellValue;
            }
            set
            {
                this._currentCellValue = value;
                this.OnPropertyChanged(nameof(this.CurrentCellValue));

                // Assigning null only raises the change notification. A cell copies its own room
                // type and its row's rate into the public properties, so both raise notifications
                // before the pair is published.
                if (this._currentCellValue != null)
                {
                    this.RoomTypeId = this._currentCellValue.RoomTypeId;
                    this.RateId = this._currentCellValue.Row.RateId;

                    this._bookingEventAggregator.GetEvent<BookingRoomTypeAndRateChangedEvent>()
                        .Publish(new RoomTypeAndRate(this.RoomTypeId, this.RateId));
                }
            }
        }

        public void SetRoomType(long roomTypeId)
        {
            this.RoomTypeId = roomTypeId;
            // An existing rate choice is kept. Without one, the first prioritized row's rate is
            // used, else the first row's rate. The field is written directly, and RateId is
            // notified only if a cell is found and assigned below.
            if (!this._rateId.HasValue)
            {
                this._rateId = this.Rows.FirstOrDefault(r => r.IsPrioritized)?.RateId
                               ?? this.Rows.FirstOrDefault()?.RateId;
            }
            // Prefers the chosen rate's cell of the room type, then a prioritized cell of the room
            // type; if the room type has no cell at all, the selection becomes null and nothing is
            // published.
            RoomRateCell c = this.Rows.Where(r => r.RateId == this._rateId).SelectMany(r => r.Details).FirstOrDefault(d => d.RoomTypeId == roomTypeId)
                             ?? this.Rows.SelectMany(r => r.Details).FirstOrDefault(d => d.RoomTypeId == roomTypeId && d.IsPrioritized)
                             ?? this.Rows.SelectMany(r => r.Details).FirstOrDefault(d => d.RoomTypeId == roomTypeId);
            this.CurrentCellValue = c;
        }

        /// <summary>
        /// The per-day breakdown for the current rate and room type. Assigning null, as UpdateModel
        /// does, makes the next read rebuild it.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ObservableCollection<DailyDetailsViewModel> DailyDetailsViewModel
        {
            get
            {
                return this._dailyDetailsViewModel
                       ?? (this._dailyDetailsViewModel = this.InitializeDailyDetails());
            }
            set
            {
                this._dailyDetailsViewModel = value;
                this.OnPropertyChanged(nameof(this.DailyDetailsViewModel));
            }
        }

        /// <summary>
        /// Returns null before rows exist, or when the current rate and room type pair has no daily
        /// prices. Otherwise index i of DateRanges is paired with index i of the pricing list,
        /// which was built with the same length. Order numbers start at 1.
        /// </summary>
        private ObservableCollection<DailyDetailsViewModel> InitializeDailyDetails()
        {
            // Checks the field rather than Rows, so reading the breakdown never forces the rows to
            // be built.
            if (this._rows == null)
            {
                return null;
            }
            List<DailyPricingInfo> dailyPricing = this.GetCurrentPricing(this._rateId, this._roomTypeId);
            if (dailyPricing == null)
            {
                return null;
            }
            ObservableCollection<DailyDetailsViewModel> items = new ObservableCollection<DailyDetailsViewModel>();
            for (int i = 0; i < this.Model.DateRanges.Length; i++)
            {
                items.Add(new DailyDetailsViewModel(this.Dictionaries, i + 1, dailyPricing[i],
                    this._bookingStayInfoViewModel.DateRange.StayChargeUnit,
                    this._convertToLocalCurrency));
            }
            return items;
        }

        /// <summary>
        /// Columns follow the room type order of the first rate's Details. The Details[index]
        /// binding relies on every row listing its room types in that same order. For example, the
        /// third column binds Details[2] of each row, and Tag keeps the room type id for lookups.
        /// </summary>
        private ObservableCollection<ColumnDefinition> InitializeColumns()
        {
            if (this.Model == null || !this.Model.Rates.Any())
            {
                return null;
            }
            ObservableCollection<ColumnDefinition> columns = new ObservableCollection<ColumnDefinition>();
            int index = 0;
            foreach (RoomPricingForRoomType detail in this.Model.Rates.First().Details)
            {
                RoomTypeAvailabilityViewModel vm = this.GetRoomTypeAvailabilityViewModel(detail.RoomTypeId);
                ColumnDefinition column = new ColumnDefinition
                {
                    Header = vm,
                    HeaderTextAlignment = TextAlignment.Center,
                    Width = 90,
                    DataMemberBinding = new Binding($"Details[{index++}]"),
                    CellTemplateName = "RateCell",
                    Tag = detail.RoomTypeId
                };
                columns.Add(column);
            }
            return columns;
        }

        /// <summary>
        /// Finds the availability row for the room type and scans its cells that overlap the whole
        /// stay span, from the first range's start to the last range's end. It keeps the smallest
        /// free count (TotalAvailableCount minus TotalOccupied) and the smallest overbooking limit.
        /// For example, cells with 4-1=3 and 5-3=2 free rooms give 2. Both values stay null when
        /// there is no stay info, matrix, matching row or overlapping cell.
        /// </summary>
        private RoomTypeAvailabilityViewModel GetRoomTypeAvailabilityViewModel(long roomTypeId)
        {
            RoomTypeViewModel roomType = this._context.Dictionaries.RoomType.Get(roomTypeId);
            int? freeCount = null;
            int? overbookingCount = null;
            AvailabilityRowForRoomTypeViewModel availabilityRowForRoomTypeViewModel = (this._bookingStayInfoViewModel?.AvailabilityMatrix?
                .Rows?.OfType<AvailabilityRowForRoomTypeViewModel>().FirstOrDefault(r => r.ResourceId == roomTypeId));
            if (availabilityRowForRoomTypeViewModel != null)
            {
                DateRange range = new DateRange(this.Model.DateRanges.First().DateTimeFrom, this.Model.DateRanges.Last().DateTimeTo);
                foreach (var availabilityCell in availabilityRowForRoomTypeViewModel.Items.Where(itm => itm.DateRange.OverlapsWith(range)))
                {
                    int availableRooms = availabilityCell.Model.TotalAvailableCount - availabilityCell.Model.TotalOccupied;
                    // The first overlapping cell seeds each minimum through the HasValue check,
                    // and later cells can only lower it.
                    if (!freeCount.HasValue || availableRooms < freeCount.Value)
                    {
                        freeCount = availableRooms;
                    }
                    if (!overbookingCount.HasValue || availabilityCell.Model.OverbookingLimit < overbookingCount.Value)
                    {
                        overbookingCount = availabilityCell.Model.OverbookingLimit;
                    }
                }
            }
            return new RoomTypeAvailabilityViewModel(roomType, freeCount, overbookingCount);
        }

        /// <summary>
        /// Copies each day of the matching cell's PricesByDays into a DailyPricingInfo, paired with
        /// the model's date range at the same index. Returns null when no cell matches or the cell
        /// has no daily prices. PricesByDays is read by DateRanges position, so it needs at least
        /// DateRanges.Length entries.
        /// </summary>
        private List<DailyPricingInfo> GetCurrentPricing(long? rateId, long? roomTypeId)
        {
            RoomPricingForRoomType rateRoomPricingModel = this.GetCurrentRateRoomPricingModel(rateId, roomTypeId);
            if (rateRoomPricingModel?.PricesByDays == null)
            {
                return null;
            }
            List<DailyPricingInfo> pricingInfo = new List<DailyPricingInfo>();
            for (int i = 0; i < this.Model.DateRanges.Length; i++)
            {
                DailyPricingInfo dpi = new DailyPricingInfo(this.Model.DateRanges[i],
                    rateRoomPricingModel.PricesByDays[i].RateId,
                    rateRoomPricingModel.PricesByDays[i].RateVariantId,
                    rateRoomPricingModel.PricesByDays[i].RateVariantName,
                    null,
                    rateRoomPricingModel.PricesByDays[i].StayPrice,
                    rateRoomPricingModel.PricesByDays[i].StayPriceBeforeDiscount,
                    rateRoomPricingModel.PricesByDays[i].AdditionalPrice,
                    rateRoomPricingModel.PricesByDays[i].AdditionalPriceBeforeDiscount,
                    rateRoomPricingModel.PricesByDays[i].PackagePrice,
                    rateRoomPricingModel.PricesByDays[i].LocalStayPrice,
                    rateRoomPricingModel.PricesByDays[i].LocalStayPriceBeforeDiscount,
                    rateRoomPricingModel.PricesByDays[i].LocalPackagePrice,
                    rateRoomPricingModel.PricesByDays[i].IncludedLocalTaxAmount
                );
                pricingInfo.Add(dpi);
            }
            return pricingInfo;
        }

        /// <summary>
        /// Returns null when rows are not built yet, when no rate is given, or when no row or cell
        /// matches. It reads _rows rather than Rows, so it never triggers building the rows.
        /// </summary>
        public RoomPricingForRoomType GetCurrentRateRoomPricingModel(long? rateId, long? roomTypeId)
        {
            if (this._rows == null || !rateId.HasValue)
            {
                return null;
            }
            return this._rows
                    .FirstOrDefault(r => r.RateId == rateId)?
                    .Details?.FirstOrDefault(d => d.RoomTypeId == roomTypeId)?.Model;
        }

        /// <summary>
        /// Handed to each DailyDetailsViewModel to choose between local and base prices.
        /// </summary>
        private bool _convertToLocalCurrency = true;

        [UiAspect]
        public bool ConvertToLocalCurrency
        {
            get
            {
                return this._convertToLocalCurrency;
            }
            set
            {
                // An unchanged value returns early, so the rows are not rebuilt for nothing.
                if (this._convertToLocalCurrency == value)
                {
                    return;
                }
                this._convertToLocalCurrency = value;
                // With _rows cleared, the UpdateModel call below builds fresh rows from the
                // current model after the new flag is stored. It then resets
                // DailyDetailsViewModel, so the daily breakdown is also rebuilt with the new flag.
                // Columns are kept.
                this._rows = null;
                this.UpdateModel(this.Model);
            }
        }

        /// <summary>
        /// Replaces the model and drops the cached rows and columns, so the next read of Rows or
        /// Columns rebuilds them from the new model.
        /// </summary>
        private void ReloadModel(StayPricingModel newModel)
        {
            base.UpdateModel(newModel);
            this._rows = null;
            this._columns = null;
        }

        /// <summary>
        /// Picks one of three paths. No model yet, or a different rate count, reloads everything. A
        /// changed earliest start or latest end only swaps the model, for example a stay moved from
        /// starting on day 1 to starting on day 2. Otherwise the model is not replaced here at all.
        /// In every case the loop then pushes the new pricing into the existing cells.
        /// </summary>
        public override void UpdateModel(StayPricingModel newModel)
        {
            if (this.Model == null || this.Rows.Count != newModel.Rates.Count)
            {
                this.ReloadModel(newModel);
            }
            else if(newModel.DateRanges.Select(dr => dr.DateTimeFrom).Min()
                != this.Model.DateRanges.Select(dr => dr.DateTimeFrom).Min())
            {
                base.UpdateModel(newModel);
            }
            else if (newModel.DateRanges.Select(dr => dr.DateTimeTo).Max() 
                != this.Model.DateRanges.Select(dr => dr.DateTimeTo).Max())
            {
                base.UpdateModel(newModel);
            }

            // Rows are matched to new rates by rate id.
            for (int i = 0; i < this.Rows.Count; i++)
            {
                RoomRateRow roomRateRow = this.Rows[i];
                RoomPricingByRate roomPricingByRate = newModel.Rates.FirstOrDefault(r => r.RateId == roomRateRow.RateId);
                if (roomPricingByRate == null
                    || roomRateRow.Details.Count != roomPricingByRate.Details.Count
                    || roomRateRow.IsPrioritized != roomPricingByRate.IsPrioritized)
                {
                    // A missing rate, changed cell count or priority in this row triggers a full
                    // reload, and the row's cells are left as they were.
                    this.ReloadModel(newModel);
                    continue;
                }

                roomRateRow.OnPropertyChanged(nameof(roomRateRow.IsPrioritized));
                // New details are matched to cells by position j, which relies on the old and new
                // Details listing room types in the same order.
                for (int j = 0; j < roomRateRow.Details.Count; j++)
                {
                    RoomRateCell roomRateCell = roomRateRow.Details[j];
                    RoomPricingForRoomType roomPricingByRateAndRoomType = roomPricingByRate.Details[j];
                    roomRateCell.UpdateModel(roomPricingByRateAndRoomType);
                    this.UpdateCell(roomRateRow, roomRateCell);
                }
            }
            // A null property name tells bindings that every property of this view model may have
            // changed.
            this.OnPropertyChanged(null);
            // Dropping the breakdown makes its next read rebuild it from the refreshed cells and
            // the current rate and room type.
            this.DailyDetailsViewModel = null;
        }

        /// <summary>
        /// Highlights only the cell whose room type and row rate both match the current selection,
        /// and copies the row's priority onto the cell. It then links the cell to the availability
        /// figures shown in its room type's column header. Reading Columns builds the columns on
        /// first use.
        /// </summary>
        internal void UpdateCell(RoomRateRow row, RoomRateCell cell)
        {
            cell.Highlight = cell.RoomTypeId == this.RoomTypeId && row.RateId == this.RateId;
            cell.IsPrioritized = row.IsPrioritized;

            RoomTypeAvailabilityViewModel availabilityViewModel = this.Columns
                .Select(c => c.Header).OfType<RoomTypeAvailabilityViewModel>()
                .FirstOrDefault(r => r.RoomType.Id == cell.RoomTypeId);
            cell.AvailabilityInfo = availabilityViewModel;
        }
    }
}
