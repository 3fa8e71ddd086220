/*
 * Builds a grid for dividing a shared booking's nights between its split reservations. There is
 * one row per split reservation and one column per non-deleted shared timeline, ordered by start
 * date, plus a one-row footer. Each cell receives a private event aggregator. When a cell
 * publishes a coefficient change, the handler may give the matching cell in the other row the
 * complementary share, then re-sums the footer coefficients. Columns, footer columns, the footer
 * row and the total are built lazily on first read and cached; the Items[i] column bindings depend
 * on the rows using the same timeline order.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Torvitro.HMS.BL.Clients;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.BookingModule.Booking.Split.Events;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Prism.Events;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.BookingModule.Booking.Split.Share
{
    public sealed class ShareEditorViewModel : DictionariesAwareViewModel
    {
        private readonly BookingViewModel _model;

        private readonly ObservableCollection<ShareEditorRow> _rows;

        private List<ColumnDefinition> _columns;

        private List<ColumnDefinition> _footerColumns;

        private readonly IEventAggregator _eventAggregator;

        private readonly ViewModelContext _context;

        /// <summary>
        /// Null until IsMoneyDailyView is first read, which then seeds it from the shared booking
        /// settings.
        /// </summary>
        private bool? _isMoneyDailyView;

        private ObservableCollection<ShareEditorRow> _footerRow;

        /// <summary>
        /// Cached by Total once computed; stays null while there are no rows.
        /// </summary>
        private MoneyViewModel _total;

        public ShareEditorViewModel(ViewModelContext context, BookingViewModel model) : base(context.Dictionaries)
        {
            _context = context;
            _model = model;

            // A fresh aggregator owned by this instance rather than one passed in, so coefficient
            // events travel only between these cells and this view model.
            _eventAggregator = new EventAggregator();

            _rows = new ObservableCollection<ShareEditorRow>();

            // The constructor dereferences SharedBooking without a check, so it must be set here.
            // Each row uses the same filter and order as Columns, so cell i of every row belongs
            // to the same night.
            foreach (BookingViewModel splitReservation in model.SplitReservations)
            {
                _rows.Add(
                    new ShareEditorRow(splitReservation,
                                       
                                       model.Model.SharedBooking.SharedTimelines
                                            .Where(t => !t.IsDeleted)
                                            .OrderBy(st => st.DateRange.DateTimeFrom)
                                            .Select(
                                                    st =>
                                                    BuildCellForSharedTimeline(st, splitReservation.Model)).ToList()));
            }

            // Must run after the rows exist, because reading FooterRow builds and caches the
            // footer from the first row.
            UpdateFooterRow();

            _eventAggregator.GetEvent<ShareCoefficientChangedEvent>().Subscribe(CellPercentageChanged);
        }

        /// <summary>
        /// Returns an empty cell when the reservation has no live timeline on that shared night.
        /// This keeps every row's cell count equal to the column count.
        /// </summary>
        private IShareEditorCell BuildCellForSharedTimeline(SharedTimeline st, BookingModel splitReservation)
        {
            var timelines = st.Timelines.Where(t => !t.IsDeleted && t.Reservation.Equals(splitReservation.Reservation)).ToList();

            if (!timelines.Any())
            {
                return new ShareEditorEmptyCell();
            }

            return new ShareEditorCell(_eventAggregator, Dictionaries, timelines);
        }

        /// <summary>
        /// Partner shares are kept in step only for exactly two split reservations on a night
        /// priced at a single rate. In every other case the footer is simply re-summed.
        /// </summary>
        private void CellPercentageChanged(ShareEditorCell obj)
        {
            if (Model.SplitReservations.Count == 2)
            {
                if (Model.Model.SingleRate(obj.DateRange.Model))
                {
                    foreach (var row in _rows)
                    {
                        // The changed cell's index identifies its column; a row that does not hold
                        // the cell gives -1.
                        var theIndex = row.Items.IndexOf(obj);

                        if (theIndex >= 0)
                        {
                            foreach (var row2 in _rows)
                            {
                                if (!ReferenceEquals(row2,row))
                                {
                                    // The partner is the cell in the same column of the other row;
                                    // an empty cell gives null and is left untouched.
                                    var partner = row2.Items[theIndex] as ShareEditorCell;
                                    if (partner != null)
                                    {
                                        // Sets the partner to one minus the new share at the same
                                        // denominator. For example, a share of 1/3 gives 3/3 - 1/3
                                        // = 2/3.
                                        partner.UpdateSharePercent(new Fraction(obj.PaymentsShareCoefficient.Denominator, obj.PaymentsShareCoefficient.Denominator) - obj.PaymentsShareCoefficient);
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
            }

            UpdateFooterRow();
        }

        /// <summary>
        /// Does nothing until the footer row exists. For each column it adds the coefficients of
        /// every non-cancelled priced cell and writes the sum into the footer cell. For example,
        /// 1/3 and 2/3 give 3/3.
        /// </summary>
        private void UpdateFooterRow()
        {
            if (FooterRow != null && FooterRow.Any())
            {
                var footer = FooterRow.First();

                for (var i = 0; i < footer.Items.Count; i++)
                {
                    // This deferred query is enumerated twice below. Empty cells and cancelled
                    // cells are left out of the sum.
                    var activeRows = _rows.Where(r => r.Items[i] is ShareEditorCell && !((ShareEditorCell)r.Items[i]).IsCancelled);

                    // A night where no row has an active cell is skipped and keeps its current
                    // footer value.
                    var firstActive = activeRows.FirstOrDefault();
                    if (firstActive == null)
                    {
                        continue;
                    }

                    // The first coefficient seeds Aggregate, so the fold needs no separate
                    // starting value.
                    var first = firstActive.Items[i].PaymentsShareCoefficient;
                    var sum = activeRows.Skip(1).Aggregate(first, (current, row) => current + row.Items[i].PaymentsShareCoefficient);

                    ((ShareEditorFooterCell)footer.Items[i]).PaymentsShareCoefficient = sum;
                }
            }
        }

        /// <summary>
        /// Until it is set, reads Settings.IsSplitPercentageAutomatic once and keeps that value;
        /// later changes to the setting do not affect it.
        /// </summary>
        [UiAspect]
        public bool IsMoneyDailyView
        {
            get
            {
                if (!_isMoneyDailyView.HasValue)
                {
                    _isMoneyDailyView = Settings.IsSplitPercentageAutomatic;
                }
                return _isMoneyDailyView.GetValueOrDefault();
            }
            set
            {
                _isMoneyDailyView = value;
                OnPropertyChanged(nameof(IsMoneyDailyView));
            }
        }

        /// <summary>
        /// Read through the context on every access, so it follows the context's current property
        /// configuration.
        /// </summary>
        public SharedBookingSettings Settings
        {
            get { return _context.CurrentProperty.PropertyConfiguration.SharedBookingSettings; }
        }

        public BookingViewModel Model
        {
            get { return _model; }
        }

        public ObservableCollection<ShareEditorRow> Rows
        {
            get { return _rows; }
        }

        /// <summary>
        /// Null when the booking has no shared booking. Column i binds to Items[i] of each row,
        /// with the night's date as header, such as 05 Mar, Tue in an English culture.
        /// </summary>
        public List<ColumnDefinition> Columns
        {
            get
            {
                if (_columns == null && _model.Model.SharedBooking != null)
                {
                    var timelines = _model.Model.SharedBooking.SharedTimelines
                                          .Where(t => !t.IsDeleted)
                                          .OrderBy(t => t.DateRange.DateTimeFrom)
                                          .ToList();

                    _columns = new List<ColumnDefinition>(timelines.Count);
                    for (var i = 0; i < timelines.Count; i++)
                    {
                        var st = timelines[i];
                        var column = new ColumnDefinition
                        {
                            Header = st.Date.ToString("dd MMM, ddd"),
                            HeaderTextAlignment = TextAlignment.Center,
                            DataMemberBinding = new Binding(string.Format("Items[{0}]", i)),
                            CellTemplateName = "Cell",
                            CellEditTemplateName = "CellEdit",
                            Width = 90
                        };

                        _columns.Add(column);
                    }
                }

                return _columns;
            }
        }

        public List<ColumnDefinition> FooterColumns
        {
            get
            {
                // Built once and cached separately from Columns, so each grid gets its own
                // definitions.
                if (_footerColumns == null && _model.Model.SharedBooking != null)
                {
                    var timelines = _model.Model.SharedBooking.SharedTimelines
                                          .Where(t => !t.IsDeleted)
                                          .OrderBy(t => t.DateRange.DateTimeFrom)
                                          .ToList();

                    // One footer column per night, bound to the same Items[i] index as Columns but
                    // with no header or fixed width.
                    _footerColumns = new List<ColumnDefinition>(timelines.Count);
                    for (var i = 0; i < timelines.Count; i++)
                    {
                        var column = new ColumnDefinition
                        {
                            DataMemberBinding = new Binding(string.Format("Items[{0}]", i)),
                            CellTemplateName = "Cell",
                        };

                        _footerColumns.Add(column);
                    }
                }

                return _footerColumns;
                
            }
        }

        /// <summary>
        /// Built once from the rows present on first read; it stays null, and is retried, while
        /// there are no rows.
        /// </summary>
        public ObservableCollection<ShareEditorRow> FooterRow
        {
            get
            {
                if (_footerRow == null && Rows != null && Rows.Any())
                {
                    var firstRow = Rows.First();
                    var result = new List<ShareEditorRow>();

                    var cells = new List<IShareEditorCell>();
                    // Sized by the first row; all rows have equal cell counts because each is
                    // built from the same timeline list.
                    for (var i = 0; i < firstRow.Items.Count; i++)
                    {
                        // The footer sums only priced, non-cancelled cells that are not after
                        // checkout, but takes the currency from the first priced cell of any kind;
                        // a night with no priced cell has no currency.
                        var cellsSet = Rows.Select(r => r.Items[i]).ToList();

                        // For example, cells priced 100 and 50, where the second is cancelled,
                        // give a footer amount of 100. The early-in/late-out flag is set if any
                        // cell in the column has it.
                        var cell = new ShareEditorFooterCell(Dictionaries,
                                                             cellsSet.Any(c => c.EarlyInLateOut),
                                                             cellsSet.OfType<ShareEditorCell>()
                                                                     .Where(cc => cc.StayPrice != null && !cc.IsCancelled && !cc.IsAfterCheckout)
                                                                     .Sum(c => c.StayPrice.Amount),
                                                             cellsSet.FirstOrDefault(cc => cc.StayPrice != null)?.StayPrice.CurrencyId);
                        cells.Add(cell);
                    }

                    
                    
                    // The footer row has no reservation. Its cells are ShareEditorFooterCell,
                    // which UpdateFooterRow relies on when casting.
                    result.Add(new ShareEditorRow(null, cells));

                    _footerRow = new ObservableCollection<ShareEditorRow>(result);
                }

                return _footerRow;
            }
        }

        /// <summary>
        /// Unlike the footer, sums every priced cell, including cancelled ones and those after
        /// checkout. For example, 100 plus a cancelled 50 gives 150. The currency comes from the
        /// first priced cell in row order.
        /// </summary>
        public MoneyViewModel Total
        {
            get
            {
                if (_total == null && _rows != null && _rows.Any())
                {
                    var head = _rows.SelectMany(r => r.Items).ToList();

                    // Returns null without caching when there are no cells or the first cell is
                    // null, so a later read tries again.
                    if (head.FirstOrDefault() == null)
                    {
                        return null;
                    }

                    var first = head.FirstOrDefault(itm => itm.StayPrice != null);
                    _total = new MoneyViewModel(Dictionaries, head.Where(c => c.StayPrice != null).Sum(c => c.StayPrice.Amount), first == null ? (long?)null : first.StayPrice.CurrencyId);
                }
                return _total;
            }
        }
    }
}
