/*
 * Builds the indicator groups that a property dashboard binds to, all read from one loaded
 * PropertyDashboardContents model. The indexer finds the entry for a given type in Model.Data and
 * wraps it in a new DashboardIndicatorViewModel on every read. The table and chart properties are
 * lazy sequences of such lookups in a fixed display order. DashboardIndicatorViewModel exposes one
 * indicator's counts, colour and dictionary description, and its Add and Subtract combine two
 * indicators into a new one, which OccupationInfoChart uses to derive slices. The guest class
 * flags and names read the first three guest class entries in the context dictionaries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.PropertyService;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.PropertyModule.PropertyDashboard
{
    /// <summary>
    /// Keeps the context because both the indexer and the guest class properties need its
    /// dictionaries, and each indicator view model is given the same context.
    /// </summary>
    public abstract class PropertyDashboardContentsViewModel : CardViewModel<PropertyDashboardContents>
    {
        private readonly ViewModelContext _context;
        protected PropertyDashboardContentsViewModel( ViewModelContext context)
            : base(context.TaskManager, context.ModalDialogService,true)
        {
            _context = context;
        }

        /// <summary>
        /// Each property is an iterator block, so every enumeration repeats the lookups and creates
        /// new view models; nothing is cached between bindings.
        /// </summary>
        public IEnumerable<DashboardIndicatorViewModel> RoomCountTable
        {
            get
            {
                yield return this[DashboardIndicatorType.EarlyCheckIn];
                yield return this[DashboardIndicatorType.LateAdvertisement];
                yield return this[DashboardIndicatorType.AdvertisedLateDeparture];
                yield return this[DashboardIndicatorType.UnannouncedLateDeparture];
            }
        }

        /// <summary>
        /// Holds the same last three indicators as the table above, in reverse order and without
        /// EarlyCheckIn.
        /// </summary>
        public IEnumerable<DashboardIndicatorViewModel> RoomCountChart
        {
            get
            {
                yield return this[DashboardIndicatorType.UnannouncedLateDeparture];
                yield return this[DashboardIndicatorType.AdvertisedLateDeparture];
                yield return this[DashboardIndicatorType.LateAdvertisement];
            }
        }

        /// <summary>
        /// Returns null while no data is loaded. Once Model.Data is set, First requires an entry of
        /// the requested type and throws InvalidOperationException if none exists; if the type
        /// appears twice, the earliest entry is used.
        /// </summary>
        protected DashboardIndicatorViewModel this[DashboardIndicatorType type]
        {
            get
            {
                return
                    Model?.Data != null
                        ? new DashboardIndicatorViewModel(Model.Data.First(x => x.IndicatorType == type), _context)
                        : null;
            }
        }

        /// <summary>
        /// Enabled only when the guest class at index 0 is active and has no deletion date; the
        /// dictionary must hold at least three entries for these flags and names.
        /// </summary>
        public bool Child1ClassEnabled
        {
           get { return _context.Dictionaries.GuestClass[0].IsActive && !_context.Dictionaries.GuestClass[0].DeletedDate.HasValue; }
        }

        public bool Child2ClassEnabled
        {
            get { return _context.Dictionaries.GuestClass[1].IsActive && !_context.Dictionaries.GuestClass[1].DeletedDate.HasValue; }
        }
        public bool Child3ClassEnabled
        {
            get { return _context.Dictionaries.GuestClass[2].IsActive && !_context.Dictionaries.GuestClass[2].DeletedDate.HasValue; }
        }

        /// <summary>
        /// The names use the same indices 0 to 2 as the matching enabled flags.
        /// </summary>
        public string Child1ClassName
        {
            get { return _context.Dictionaries.GuestClass[0].Name; }
        }

        public string Child2ClassName
        {
            get { return _context.Dictionaries.GuestClass[1].Name; }
        }

        public string Child3ClassName
        {
            get { return _context.Dictionaries.GuestClass[2].Name; }
        }

        /// <summary>
        /// Max over int? skips null GuestCount values and returns null when all are null, which ??
        /// turns into 0. Example: totals 40 and 12 give 40.
        /// </summary>
        public int MaxGuestCountForBarChart
        {
            get { return GuestLayoutInfoTable.Max(x => x.GuestCount)??0; }
        }

        public IEnumerable<DashboardIndicatorViewModel> GuestLayoutInfoTable
        {
            get
            {
                yield return this[DashboardIndicatorType.TotalGuests];
                yield return this[DashboardIndicatorType.TotalChildGuests];
            }
        }

        /// <summary>
        /// Fifteen indicators in a fixed order; once data is loaded, every type listed must be
        /// present in Model.Data.
        /// </summary>
        public IEnumerable<DashboardIndicatorViewModel> MovementInfoTable
        {
            get
            {
                yield return this[DashboardIndicatorType.UnannouncedLateDeparture];
                yield return this[DashboardIndicatorType.AdvertisedLateDeparture];
                yield return this[DashboardIndicatorType.LateAdvertisement];
                yield return this[DashboardIndicatorType.Occupied];
                yield return this[DashboardIndicatorType.TotalGuests];
                yield return this[DashboardIndicatorType.Arrivals];
                yield return this[DashboardIndicatorType.VacantRooms];
                yield return this[DashboardIndicatorType.ArrivalsToday];
                yield return this[DashboardIndicatorType.DepartureToday];
                yield return this[DashboardIndicatorType.NotWashed];
                yield return this[DashboardIndicatorType.WashedRooms];
                yield return this[DashboardIndicatorType.AttendantsAssigned];
                yield return this[DashboardIndicatorType.TaskCount];
                yield return this[DashboardIndicatorType.TaskInWork];
                yield return this[DashboardIndicatorType.TaskCompleted];
            }
        }

        public IEnumerable<DashboardIndicatorViewModel> ArrivalsTodayTable
        {
            get
            {
                yield return this[DashboardIndicatorType.DoorKeyIssued];
                yield return this[DashboardIndicatorType.DoorKeyNotIssued];
            }
        }

        /// <summary>
        /// Yields slices in this order: occupied plus advertised late departures, total guests
        /// minus today's departures, today's departures, then vacant rooms. Example by RoomCount:
        /// occupied 30, late 5, total 40, departures 8, vacant 12 yields 35, 32, 8 and 12.
        /// </summary>
        public IEnumerable<DashboardIndicatorViewModel> OccupationInfoChart
        {
            get
            {
                var occupied = this[DashboardIndicatorType.Occupied];
                var stayOvernight = this[DashboardIndicatorType.AdvertisedLateDeparture];
                // The indexer returns null before data is loaded, and in that case this slice is
                // skipped.
                if (occupied != null)
                {
                    yield return 
                        stayOvernight != null
                        ? occupied.Add(stayOvernight)
                        : occupied;
                }
                var arrivalToday = this[DashboardIndicatorType.TotalGuests];
                var departureToday = this[DashboardIndicatorType.DepartureToday];
                if (arrivalToday != null)
                {
                    yield return arrivalToday.Subtract(departureToday);
                }
                // Departures and vacant rooms are yielded even when null, so before loading the
                // sequence holds two null entries.
                yield return departureToday;

                yield return this[DashboardIndicatorType.VacantRooms];
            }
        }
    }

    /// <summary>
    /// Read-only wrapper over one DashboardIndicator. Its properties read through to the model set
    /// in the constructor.
    /// </summary>
    public class DashboardIndicatorViewModel : ContextAwareViewModel<DashboardIndicator>
    {
        public string Url
        {
            get { return Model.Url; }
        }
        public DashboardIndicatorViewModel(DashboardIndicator model, ViewModelContext context)
            : base(context)
        {
            UpdateModel(model);
        }

        public DashboardIndicatorType IndicatorType
        {
            get { return Model.IndicatorType; }
        }

        /// <summary>
        /// Returns a Color value boxed as object, not a Brush. Each charted type gets a fixed
        /// colour, and every other type gets white with alpha 0, which is fully transparent.
        /// </summary>
        public object Color
        {
            get
            {
                switch (IndicatorType)
                {
                    case DashboardIndicatorType.LateAdvertisement:
                        return System.Windows.Media.Color.FromRgb(203, 117, 74);
                    case DashboardIndicatorType.AdvertisedLateDeparture:
                        return System.Windows.Media.Color.FromRgb(219, 155, 69);
                    case DashboardIndicatorType.UnannouncedLateDeparture:
                        return System.Windows.Media.Color.FromRgb(147, 167, 97);

                    case DashboardIndicatorType.TotalGuests:
                        return System.Windows.Media.Color.FromRgb(154, 189, 180);
                    case DashboardIndicatorType.Occupied:
                        return System.Windows.Media.Color.FromRgb(86, 143, 130);
                    case DashboardIndicatorType.DepartureToday:
                        return System.Windows.Media.Color.FromRgb(235, 172, 149);
                    case DashboardIndicatorType.VacantRooms:
                        return System.Windows.Media.Color.FromRgb(249, 197, 147);
                    default:
                        return System.Windows.Media.Color.FromArgb(0, 255, 255, 255);
                }
            }
        }

        public int RoomCount
        {
            get { return Model.RoomCount; }
        }

        public int? FolioCount
        {
            get { return Model.FolioCount; }
        }

        /// <summary>
        /// A four-element series in the order adult, child 1, child 2, child 3, matching the Child1
        /// to Child3 class names; null when the model has no guest layout.
        /// </summary>
        public int[] GuestLayoutSeries
        {
            get
            {
                return Model.GuestLayout == null
                           ? null
                           : new int[]
                                 {
                                     Model.GuestLayout.AdultCount, Model.GuestLayout.Child1Count,
                                     Model.GuestLayout.Child2Count, Model.GuestLayout.Child3Count
                                 };
            }
        }

        public int? GuestCount
        {
            get { return Model.GuestLayout?.GetTotalGuestsCount(); }
        }

        public Dictionary<object, int> SlicedData
        {
            get {return Model.SlicedData; }
        }

        public int? AdultCount
        {
            get { return Model.GuestLayout?.AdultCount; }
        }
        public int? Child1Count
        {
            get { return Model.GuestLayout?.Child1Count; }
        }
        public int? Child2Count
        {
            get { return Model.GuestLayout?.Child2Count; }
        }
        public int? Child3Count
        {
            get { return Model.GuestLayout?.Child3Count; }
        }

        /// <summary>
        /// Single throws InvalidOperationException unless the dictionary holds exactly one entry
        /// for this indicator type.
        /// </summary>
        public string Description
        {
            get
            {
                return
                    Context.Dictionaries.DashboardIndictorType.Single(a => a.Key == IndicatorType)
                        .Value;
            }
        }

        /// <summary>
        /// Uses the same link format as DashboardDataItem: the parts are concatenated into an
        /// anchor without escaping.
        /// </summary>
        public string DescriptionHypertext
        {
            get
            {
                if (!string.IsNullOrEmpty(Url))
                {
                    return "<a href='" + Url +"'>" + Description + "</a>";
                }
                    return Description;
            }
        }

        /// <summary>
        /// Builds a new indicator from Model.Clone(), taking this indicator's counts minus the
        /// argument's and keeping the same context. FolioCount changes only when both sides have a
        /// value; otherwise this side's value is kept. Guest counts change only when both sides
        /// have a layout. Example: rooms 40 minus 8 gives 32, and folios 10 minus null stays 10.
        /// </summary>
        public DashboardIndicatorViewModel Subtract(DashboardIndicatorViewModel indicator)
        {
            var model = (DashboardIndicator) Model.Clone();
            model.RoomCount -= indicator.RoomCount;
            if (model.FolioCount != null && indicator.Model.FolioCount != null)
                model.FolioCount -= indicator.Model.FolioCount;

            if (model.GuestLayout!=null && indicator.Model.GuestLayout!=null)
            {
                model.GuestLayout.AdultCount -= indicator.Model.GuestLayout.AdultCount;
                model.GuestLayout.Child1Count -= indicator.Model.GuestLayout.Child1Count;
                model.GuestLayout.Child2Count -= indicator.Model.GuestLayout.Child2Count;
                model.GuestLayout.Child3Count -= indicator.Model.GuestLayout.Child3Count;
            }
            OnPropertyChanged("Subtract");
            return new DashboardIndicatorViewModel(model,Context);
        }
        /// <summary>
        /// Mirrors Subtract with the same null rules. Example: rooms 30 plus 5 gives 35.
        /// </summary>
        public DashboardIndicatorViewModel Add(DashboardIndicatorViewModel indicator)
        {
            var model = (DashboardIndicator)Model.Clone();
            model.RoomCount += indicator.RoomCount;
            if (model.FolioCount != null && indicator.Model.FolioCount != null)
                model.FolioCount += indicator.Model.FolioCount;

            if (model.GuestLayout != null && indicator.Model.GuestLayout != null)
            {
                model.GuestLayout.AdultCount += indicator.Model.GuestLayout.AdultCount;
                model.GuestLayout.Child1Count += indicator.Model.GuestLayout.Child1Count;
                model.GuestLayout.Child2Count += indicator.Model.GuestLayout.Child2Count;
                model.GuestLayout.Child3Count += indicator.Model.GuestLayout.Child3Count;
            }
            OnPropertyChanged("Add");
            return new DashboardIndicatorViewModel(model, Context);
        }
    }
}
