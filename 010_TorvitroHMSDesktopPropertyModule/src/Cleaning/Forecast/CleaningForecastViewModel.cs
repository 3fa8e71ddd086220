/*
 * Builds the cleaning forecast grid from forecast records. CleaningForecastViewModel wraps a
 * single record. It caches dictionary lookups and turns booking numbers and repair request ids
 * into HTML anchor strings built by HyperlinkGenerator. ForecastSummaryViewModel groups records by
 * cleaning type into one row each, then appends a total row. Each row carries one details cell for
 * every calendar day from the earliest record date to the latest. The columns are generated from
 * the same day sequence and bind by position, so column i displays Items[i] of every row.
 */
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows.Data;
using Torvitro.HMS.BL.Contracts.Cleaning;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.PropertyModule.Cleaning.Forecast
{
    /// <summary>
    /// Items is indexed in parallel with the column list, one entry per day in date order.
    /// IsSummary marks the appended total row.
    /// </summary>
    [DebuggerDisplay("{Title}")]
    public class CleaningForecastSummaryRow
    {
        public string Title { get; set; }

        public bool IsSummary { get; set; }
        
        public CleaningForecastSummaryDateDetails[] Items { get; set; }
    }

    /// <summary>
    /// Holds the totals for one date within one row. Date is fixed at construction and the counts
    /// are filled by object initializers.
    /// </summary>
    [DebuggerDisplay("{Date}: {Count}")]
    public class CleaningForecastSummaryDateDetails
    {
        public System.DateTime Date { get; }

        public int Count { get; set; }

        public int AdultCount { get; set; }
        
        public int ChilrenCount { get; set; }

        public string Layout
        {
            get
            {
                // Two adults and one child give "2+1". When both counts are zero the result is an
                // empty string, which differs from the forecast row's null.
                return AdultCount + ChilrenCount > 0
                           ? string.Format("{0}+{1}", AdultCount, ChilrenCount)
                           : string.Empty;
            }
        }

        public int RepairsCount { get; set; }

        public decimal Points { get; set; }

        public CleaningForecastSummaryDateDetails(System.DateTime date)
        {
            Date = date;
        }
    }

    public sealed class CleaningForecastViewModel : DictionariesAwareViewModel<CleaningForecastModel>
    {
        /// <summary>
        /// These fields cache results of the lazily computed properties below. A property whose
        /// result is null is recomputed on every read.
        /// </summary>
        private RoomViewModel _room;
        private CleaningTypeViewModel _cleaningType;
        private string _bookings;
        public string _repairRequest;
        private RepairTypeViewModel _repairType;

        public CleaningForecastViewModel(CleaningForecastModel model, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
        {
            UpdateModel(model);
        }

        public System.DateTime Date
        {
            get { return Model.Date; }
        }

        public RoomViewModel Room
        {
            // Room must resolve, because RoomType reads Room.RoomType without a null check.
            get { return _room ?? (_room = Dictionaries.Room.Get(Model.RoomId)); }
        }

        public RoomTypeViewModel RoomType
        {
            get
            {
                return Room.RoomType;
            }
        }

        public CleaningTypeViewModel CleaningType
        {
            get { return _cleaningType ?? (_cleaningType = Dictionaries.CleaningType.Get(Model.CleaningTypeId)); }
        }

        public string Bookings
        {
            get
            {
                // A value of "A1,B2" is split on commas. Each number becomes an anchor to
                // HyperlinkGenerator.OpenBooking, and the anchors are rejoined with ", ". No
                // reservations gives null.
                return _bookings ?? (_bookings = Model.ReservationsGenericNo != null
                                                     ? string.Join(", ", Model.ReservationsGenericNo.Split(',').Select(r => "<a href='" + HyperlinkGenerator.OpenBooking(r) + "'>" + r + "</a>"))
                                                     : null);
            }
        }
        
        public string RepairRequest
        {
            get
            {
                // The repair request id serves as both the link target argument and the anchor
                // text. Without a request the result is null.
                return _repairRequest ?? (_repairRequest = Model.RepairRequestId == null 
                                                               ? null 
                                                               : string.Format("<a href='{0}'>{1}</a>", HyperlinkGenerator.OpenOrCreateRepairRequest(Model.RepairRequestId), Model.RepairRequestId));
            }
        }

        public decimal Points
        {
            get { return Model.Points; }
        }

        public RepairTypeViewModel RepairType
        {
            get
            {
                // The dictionary is consulted only when a repair request type id is present.
                return _repairType ??
                       (_repairType =
                        Model.RepairRequestTypeId == null
                            ? null
                            : Dictionaries.RepairType.Get(Model.RepairRequestTypeId));
            }
        }

        public string Layout
        {
            // Same "adults+children" format as the summary cell, but here zero guests yields null.
            get { return Model.AdultCount + Model.ChildrenCount > 0 ? string.Format("{0}+{1}", Model.AdultCount, Model.ChildrenCount) : null; }
        }
    }

    public class ForecastSummaryViewModel : DictionariesAwareViewModel
    {
        /// <summary>
        /// This must hold at least one record, since GetDates calls Min and Max on it and those
        /// throw on an empty sequence.
        /// </summary>
        private readonly System.Collections.Generic.ICollection<CleaningForecastModel> _models;
        private ObservableCollection<ColumnDefinition>  _columns;
        private ObservableCollection<CleaningForecastSummaryRow>    _rows;
        
        public ForecastSummaryViewModel(System.Collections.Generic.ICollection<CleaningForecastModel> models, DictionaryRegistry dictionaryRegistry) : base(dictionaryRegistry)
        {
            _models = models;

            // The day list is materialized once so that every row's Items array has the same
            // length and order.
            var dates = GetDates().ToList();

            // GroupBy keeps the order in which cleaning type ids first appear. Each group gets one
            // cell per day, and a day with no records gets zeros. A record is counted for a day
            // only when its Date equals that day exactly.
            _rows = new ObservableCollection<CleaningForecastSummaryRow>(
                _models.GroupBy(m => m.CleaningTypeId)
                       .Select(g =>
                               new CleaningForecastSummaryRow
                               {
                                   Title = Dictionaries.CleaningType.Get(g.Key).Name,
                                   Items =
                                       dates.Select(
                                           date =>
                                           new CleaningForecastSummaryDateDetails(date)
                                               {
                                                   Count = g.Count(d => d.Date == date),
                                                   AdultCount = g.Where(d => d.Date == date).Sum(a => a.AdultCount),
                                                   ChilrenCount = g.Where(d => d.Date == date).Sum(a => a.ChildrenCount),
                                                   RepairsCount = g.Count(a => a.Date == date && a.RepairRequestId.HasValue),
                                                   Points = g.Where(d => d.Date == date).Sum(a => a.Points),
                                               }).ToArray()
                               })
                       .Concat(new[]{
                           new CleaningForecastSummaryRow
                               {
                                   // The total row is appended last and applies the same sums to
                                   // all records regardless of cleaning type.
                                   Title = "Total".Loc(),
                                   IsSummary = true,
                                   Items =
                                       dates.Select(
                                           date =>
                                           new CleaningForecastSummaryDateDetails(date)
                                               {
                                                   Count = _models.Count(d => d.Date == date),
                                                   AdultCount = _models.Where(d => d.Date == date).Sum(a => a.AdultCount),
                                                   ChilrenCount = _models.Where(d => d.Date == date).Sum(a => a.ChildrenCount),
                                                   RepairsCount = _models.Count(a => a.Date == date && a.RepairRequestId.HasValue),
                                                   Points = _models.Where(d => d.Date == date).Sum(a => a.Points),
                                               }).ToArray()
                               }
                       }));
        }

        public ObservableCollection<ColumnDefinition> Columns
        {
            // Built on first read. GetDates is called again here, yielding the same sequence that
            // the rows use.
            get { return _columns ?? (_columns = InitializeColumns()); }
        }

        public ObservableCollection<CleaningForecastSummaryRow> Rows
        {
            get { return _rows; }
            set
            {
                _rows = value;
                OnPropertyChanged("Rows");
            }
        }

        /// <summary>
        /// Records dated the 1st and 3rd yield the 1st, 2nd and 3rd. The gap day is included, so
        /// there is one column for it.
        /// </summary>
        private System.Collections.Generic.IEnumerable<System.DateTime> GetDates()
        {
            var minDate = _models.Min(s => s.Date);
            var maxDate = _models.Max(s => s.Date);
            
            // Each step adds one day starting from the earliest date, so every yielded value keeps
            // that date's time of day.
            for (var date = minDate; date <= maxDate; date = date.AddDays(1))
            {
                yield return date;
            }
        }

        private ObservableCollection<ColumnDefinition> InitializeColumns()
        {
            // The header shows the day, the month name and the abbreviated weekday. The binding
            // path uses the column index, which must match the position of that date in each row's
            // Items.
            return new ObservableCollection<ColumnDefinition>(GetDates()
                                                                   .Select((date, index) =>
                                                                           new ColumnDefinition
                                                                               {
                                                                                   Header = date.ToString("dd MMMM, ddd"),
                                                                                   DataMemberBinding = new Binding(string.Format("Items[{0}]", index)),
                                                                                   CellTemplateName = "Cell"
                                                                               })
                                                                   );
        }
    }
}
