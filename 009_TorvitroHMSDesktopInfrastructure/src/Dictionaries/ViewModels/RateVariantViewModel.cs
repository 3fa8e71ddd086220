/*
 * Wraps a single RateVariant entity for editing inside its owning RateViewModel. Scalar properties
 * write straight through to the model and raise change notifications. The condition and matrix
 * collections are built lazily on first read, backed by the model's own lists and registered with
 * ChangesAndErrorsTracker. Changes to the day type, stay period, season code and load segment
 * collections regenerate the auto name when UseAutoName is on. PackagesChanged can copy one matrix
 * row's packages to every other row after the user confirms, with a flag that blocks re-entry.
 * ChildrenVariants and EnumerateChildren walk the tree of variants that use this one as their
 * base.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Text;
using Prism.Events;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// Keeps a reference to the owning RateViewModel, whose base-variant candidates, stay periods,
    /// variant list and currency several members below read, so those members need Rate to be
    /// non-null.
    /// </summary>
    public class RateVariantViewModel : ContextAwareViewModel<RateVariant>
    {
        /// <summary>
        /// Handed on to every matrix row view model and to every child variant view model this
        /// instance creates.
        /// </summary>
        protected readonly IEventAggregator _eventAggregator;
        /// <summary>
        /// Always loads the model immediately by forwarding updateModel as true.
        /// </summary>
        public RateVariantViewModel(RateViewModel rate, RateVariant model, ViewModelContext context, IEventAggregator eventAggregator) : this(rate, model, context, true, eventAggregator)
        {
        }

        /// <summary>
        /// When updateModel is false, no UpdateModel call happens here, so the deriving class must
        /// load the model itself before the view model is used.
        /// </summary>
        protected RateVariantViewModel(RateViewModel rate, RateVariant model, ViewModelContext context, bool updateModel, IEventAggregator eventAggregator) : base(context)
        {
            _eventAggregator = eventAggregator;
            // Rate is assigned before UpdateModel runs, so members that read Rate
            // (RateStayPeriods, ChildrenVariants, AvailableBaseRateVariants) can already reach it
            // if they are touched during loading.
            Rate = rate;
            if (updateModel)
            {
                UpdateModel(model);
            }
        }

        public RateViewModel Rate { get; }

        /// <summary>
        /// The setter has no equality check, so every assignment informs the owning rate and raises
        /// PropertyChanged, even when the value is unchanged.
        /// </summary>
        public bool IsDefault
        {
            get { return Model.IsDefault; }
            set
            {
                Model.IsDefault = value;
                Rate?.SetDefaultVariantState(this, value);
                OnPropertyChanged(nameof(IsDefault));
            }
        }

        /// <summary>
        /// The getter returns null when the model has no DateRange. The setter creates an
        /// OpenDateRange before comparing, so assigning null to a variant without a range still
        /// leaves an empty range object on the model. Changing a date does not regenerate the auto
        /// name.
        /// </summary>
        public DateTime? DateTimeFrom
        {
            get { return Model.DateRange?.DateTimeFrom; }
            set
            {
                if (Model.DateRange == null)
                {
                    Model.DateRange = new OpenDateRange();
                }

                if (Model.DateRange.DateTimeFrom == value)
                {
                    return;
                }

                Model.DateRange.DateTimeFrom = value;
                OnPropertyChanged(nameof(DateTimeFrom));
            }
        }

        /// <summary>
        /// Same rules as DateTimeFrom, applied to the upper bound of the range.
        /// </summary>
        public DateTime? DateTimeTo
        {
            get { return Model.DateRange?.DateTimeTo; }
            set
            {
                if (Model.DateRange == null)
                {
                    Model.DateRange = new OpenDateRange();
                }

                if (Model.DateRange.DateTimeTo == value)
                {
                    return;
                }

                Model.DateRange.DateTimeTo = value;
                OnPropertyChanged(nameof(DateTimeTo));
            }
        }

        /// <summary>
        /// Guards PackagesChanged against re-entry while packages are being copied between rows.
        /// </summary>
        private bool _suppressPackagesChanged = false;
        /// <summary>
        /// A value set here from outside stays in force until the caller clears it, because
        /// PackagesChanged returns before its try block while suppressed and never reaches the
        /// reset in finally.
        /// </summary>
        public void SetSuppressPackagesChanged(bool suppressPackagesChanged)
        {
            _suppressPackagesChanged = suppressPackagesChanged;
        }
        /// <summary>
        /// Called with the row whose packages were just edited. The confirm dialog appears only
        /// when at least two matrix rows exist.
        /// </summary>
        internal void PackagesChanged(RateVariantMatrixRowViewModel rateVariantMatrixRowViewModel)
        {
            if (_suppressPackagesChanged)
                return;
            try
            {
                // Set before the dialog and the copying loop, so any nested call back into this
                // method caused by assigning Packages on other rows returns at once instead of
                // asking again.
                _suppressPackagesChanged = true;
                // This early return still passes through finally, so the flag is cleared.
                if (MatrixRows == null || MatrixRows.Count <= 1)
                    return;
                var result =
                      Context.ModalDialogService.ShowDialog(
                new ConfirmDialogViewModel(Loc("Apply to all?"), Loc("Would you like to apply same packages to all room types?"), Loc("Apply"), Loc("Don't apply")));
                // A null dialog result, meaning the dialog was closed without a choice, is treated
                // the same as declining.
                if (result ?? false)
                {
                    foreach (var mr in MatrixRows.Where(mr => !mr.Equals(rateVariantMatrixRowViewModel)))
                    {
                        mr.Packages = rateVariantMatrixRowViewModel.Packages;
                    }
                    UpdateModel(Model);
                }
            }
            finally
            {
                _suppressPackagesChanged = false;
            }
        }

        /// <summary>
        /// Writes the id alone. Unlike the BaseRateVariant setter, it neither detaches the model
        /// from the old parent's ChildVariants nor raises a BaseRateVariant change.
        /// </summary>
        public long? BaseRateVariantId
        {
            get { return Model.BaseRateVariantId; }
            set
            {
                Model.BaseRateVariantId = value;
                OnPropertyChanged(nameof(BaseRateVariantId));
            }
        }

        /// <summary>
        /// The getter has a side effect: if the stored name is null or empty, it assigns a
        /// generated one through the setter, which raises PropertyChanged and builds all four
        /// condition collections.
        /// </summary>
        public string Name
        {
            get
            {
                if (string.IsNullOrEmpty(Model.Name))
                {
                    Name = GenerateAutoName();
                }
                return Model.Name;
            }
            set
            {
                Model.Name = value;
                OnPropertyChanged(nameof(Name));
            }
        }

        /// <summary>
        /// Turning the flag on regenerates the name immediately. Turning it off keeps whatever name
        /// is current.
        /// </summary>
        public bool UseAutoName
        {
            get { return Model.UseAutoName; }
            set
            {
                if (Model.UseAutoName == value)
                {
                    return;
                }
                Model.UseAutoName = value;
                OnPropertyChanged(nameof(UseAutoName));
                if (value)
                {
                    Name = GenerateAutoName();
                }
            }
        }

        public bool AddToBaseVariant
        {
            get { return Model.AddToBaseVariant; }
            set
            {
                if (Model.AddToBaseVariant == value)
                {
                    return;
                }
                Model.AddToBaseVariant = value;
                OnPropertyChanged(nameof(AddToBaseVariant));
            }
        }

        /// <summary>
        /// Filled on the first read of AvailableBaseRateVariants and never reset in this class, so
        /// later changes to the rate's variants are not reflected in it.
        /// </summary>
        private IEnumerable<RateVariantViewModel> _availableBaseRateVariants = null;

        /// <summary>
        /// The getter resolves the stored id against the cached candidates only, so it returns null
        /// when the id is set but does not belong to any candidate.
        /// </summary>
        public RateVariantViewModel BaseRateVariant
        {
            get
            {
                if (!Model.BaseRateVariantId.HasValue)
                {
                    return null;
                }
                return AvailableBaseRateVariants.FirstOrDefault(rv => rv.Model.Id == Model.BaseRateVariantId);
            }
            set
            {
                // Clearing an already empty base does nothing and raises no notification.
                if (value == null && !Model.BaseRateVariantId.HasValue)
                {
                    return;
                }

                // This must run before the id changes, because BaseRateVariant still resolves to
                // the old parent at this point. The setter does not add the model to the new
                // parent's ChildVariants.
                BaseRateVariant?.Model?.ChildVariants?.Remove(Model);
                Model.BaseRateVariantId = value?.Model.Id;
                OnPropertyChanged(nameof(BaseRateVariant));
            }
        }

        /// <summary>
        /// The result is materialised with ToList, so Rate.GetBaseRateVariantCandidates is called
        /// once per instance.
        /// </summary>
        public IEnumerable<RateVariantViewModel> AvailableBaseRateVariants => _availableBaseRateVariants ??
            (_availableBaseRateVariants = Rate.GetBaseRateVariantCandidates(this).ToList());

        /// <summary>
        /// The offered day types are those already linked to this variant plus those that are
        /// active and not deleted, so a retired day type stays visible while it is still in use.
        /// </summary>
        [ChildViewModel]
        public ManyToManyNestedCollection<RateVariantDayType, RateVariantDayTypeViewModel, DayTypeViewModel> DayTypes
        {
            get
            {
                if (_dayTypes == null)
                {
                    if (Model.DayTypes == null)
                    {
                        // Guarantees that the collection receives a non-null list from the model.
                        Model.DayTypes = new List<RateVariantDayType>();
                    }
                    _dayTypes = new ManyToManyNestedCollection<RateVariantDayType, RateVariantDayTypeViewModel,
                        DayTypeViewModel>(Dictionaries.DayType.Where(a => Model.DayTypes.Any(d => d.DayTypeId == a.Id) || (a.IsActive && !a.DeletedDate.HasValue)).ToList(),
                        a => new RateVariantDayTypeViewModel(new RateVariantDayType
                        {
                            RateVariant = Model,
                            RateVariantId = Model.Id,
                            DayType = a.Model,
                            DayTypeId = a.Id
                        }, Dictionaries), dayType => dayType.Model.DayTypeId, Model.DayTypes,
                        a => new RateVariantDayTypeViewModel(a, Dictionaries), () => new RateVariantDayType());
                    // Subscribed once, at creation, because the field caches the collection for
                    // later reads.
                    _dayTypes.CollectionChanged += OnVariantApplyConditionChanged;
                    ChangesAndErrorsTracker.AddObjects(_dayTypes);
                }

                return _dayTypes;
            }
        }

        /// <summary>
        /// Offers every stay period of the owning rate, ordered by MinStayLength. Unlike the
        /// dictionary-based collections, it applies no active or deleted filter.
        /// </summary>
        [ChildViewModel]
        public ManyToManyNestedCollection<RateVariantRateStayPeriod, RateVariantRateStayPeriodViewModel, RateStayPeriodViewModel> RateStayPeriods
        {
            get
            {
                if (_rateStayPeriods == null)
                {
                    if (Model.RateStayPeriods == null)
                    {
                        Model.RateStayPeriods = new List<RateVariantRateStayPeriod>();
                    }
                    _rateStayPeriods = new ManyToManyNestedCollection<RateVariantRateStayPeriod, RateVariantRateStayPeriodViewModel,
                        RateStayPeriodViewModel>(Rate.RateStayPeriods.OrderBy(rsp => rsp.MinStayLength),
                        a => new RateVariantRateStayPeriodViewModel(new RateVariantRateStayPeriod
                        {
                            RateVariant = Model,
                            RateVariantId = Model.Id,
                            RateStayPeriod = a.Model,
                            RateStayPeriodId = a.Model.Id
                        }, Rate, Dictionaries), proxy => proxy.Model.RateStayPeriodId, Model.RateStayPeriods,
                        a => new RateVariantRateStayPeriodViewModel(a, Rate, Dictionaries), () => new RateVariantRateStayPeriod());
                    _rateStayPeriods.CollectionChanged += OnVariantApplyConditionChanged;
                    ChangesAndErrorsTracker.AddObjects(_rateStayPeriods);
                }

                return _rateStayPeriods;
            }
        }

        /// <summary>
        /// Uses the same filter as DayTypes: codes already linked, plus active and not deleted
        /// ones.
        /// </summary>
        [ChildViewModel]
        public ManyToManyNestedCollection<RateVariantSeasonCode, RateVariantSeasonCodeViewModel, SeasonCodeViewModel> SeasonCodes
        {
            get
            {
                if (_seasonCodes == null)
                {
                    if (Model.SeasonCodes == null)
                    {
                        Model.SeasonCodes = new List<RateVariantSeasonCode>();
                    }
                    _seasonCodes = new ManyToManyNestedCollection<RateVariantSeasonCode, RateVariantSeasonCodeViewModel,
                        SeasonCodeViewModel>(Dictionaries.SeasonCode.Where(a => Model.SeasonCodes.Any(s => s.SeasonCodeId == a.Id) || (a.IsActive && !a.DeletedDate.HasValue)).ToList(),
                        a => new RateVariantSeasonCodeViewModel(new RateVariantSeasonCode
                        {
                            RateVariant = Model,
                            RateVariantId = Model.Id,
                            SeasonCode = a.Model,
                            SeasonCodeId = a.Id
                        }, Dictionaries), proxy => proxy.Model.SeasonCodeId, Model.SeasonCodes,
                        a => new RateVariantSeasonCodeViewModel(a, Dictionaries), () => new RateVariantSeasonCode());
                    _seasonCodes.CollectionChanged += OnVariantApplyConditionChanged;
                    ChangesAndErrorsTracker.AddObjects(_seasonCodes);
                }

                return _seasonCodes;
            }
        }

        /// <summary>
        /// Uses the same filter as DayTypes. New link entities carry only LoadSegmentId, with the
        /// LoadSegment navigation left null.
        /// </summary>
        [ChildViewModel]
        public ManyToManyNestedCollection<RateVariantLoadSegment, RateVariantLoadSegmentViewModel, LoadSegmentViewModel> LoadSegments
        {
            get
            {
                if (_loadSegments == null)
                {
                    if (Model.LoadSegments == null)
                    {
                        Model.LoadSegments = new List<RateVariantLoadSegment>();
                    }
                    _loadSegments = new ManyToManyNestedCollection<RateVariantLoadSegment, RateVariantLoadSegmentViewModel,
                        LoadSegmentViewModel>(Dictionaries.LoadSegment.Where(a => Model.LoadSegments.Any(s => s.LoadSegmentId == a.Id) || (a.IsActive && !a.DeletedDate.HasValue)).ToList(),
                        a => new RateVariantLoadSegmentViewModel(new RateVariantLoadSegment
                        {
                            RateVariant = Model,
                            RateVariantId = Model.Id,
                            LoadSegment = null,
                            LoadSegmentId = a.Id
                        }, Dictionaries), proxy => proxy.Model.LoadSegmentId, Model.LoadSegments,
                        a => new RateVariantLoadSegmentViewModel(a, Dictionaries), () => new RateVariantLoadSegment());
                    _loadSegments.CollectionChanged += OnVariantApplyConditionChanged;
                    ChangesAndErrorsTracker.AddObjects(_loadSegments);
                }

                return _loadSegments;
            }
        }

        /// <summary>
        /// Shared handler for all four condition collections. It does nothing while UseAutoName is
        /// off.
        /// </summary>
        private void OnVariantApplyConditionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (UseAutoName)
            {
                Name = GenerateAutoName();
            }
        }

        /// <summary>
        /// Reading the collections here builds them if they do not exist yet. With no dates, two of
        /// three season codes selected (A and B), all day types selected, a rate without stay
        /// periods and no load segments available, the result is "A, B; All days".
        /// </summary>
        private string GenerateAutoName()
        {
            var sb = new StringBuilder();
            if (DateTimeFrom != null)
            {
                // Dates use two-digit years. With only DateTimeTo set, the single date is written
                // without the dash.
                sb.AppendFormat("{0:dd.MM.yy}", DateTimeFrom);
            }

            if (DateTimeTo != null)
            {
                if (DateTimeFrom != null)
                {
                    sb.Append("-");
                }
                sb.AppendFormat("{0:dd.MM.yy}", DateTimeTo);
            }

            // The separator is added only when a date part was written, so a variant without dates
            // starts directly with the seasons part.
            if (sb.Length > 0)
            {
                sb.Append("; ");
            }

            // Selecting none and selecting every offered code are both shown as unrestricted.
            if (SeasonCodes.Count == 0 || SeasonCodes.Count == SeasonCodes.AvailableItems.Count)
            {
                sb.Append(Loc("All seasons"));
            }
            else
            {
                sb.Append(string.Join(", ", SeasonCodes.Select(d => d.SeasonCode.Code)));
            }

            sb.Append("; ");
            if (DayTypes.Count == 0 || DayTypes.Count == DayTypes.AvailableItems.Count)
            {
                sb.Append(Loc("All days"));
            }
            else
            {
                sb.Append(string.Join(", ", DayTypes.Select(d => d.DayType.Code)));
            }

            // The stay period part is omitted entirely when the rate defines no stay periods.
            if (RateStayPeriods.AvailableItems.Count > 0)
            {
                sb.Append("; ");
                if (RateStayPeriods.Count == 0 || RateStayPeriods.Count == RateStayPeriods.AvailableItems.Count)
                {
                    sb.Append(Loc("All periods"));
                }
                else
                {
                    sb.Append(string.Join(", ", RateStayPeriods.Select(d => d.RateStayPeriod.DisplayName)));
                }
            }
            
            // Load segments have no "all" wording. When segments are offered but none are
            // selected, the name ends with "; ".
            if (LoadSegments.AvailableItems.Count > 0)
            {
                sb.Append("; ");
                sb.Append(string.Join(", ", LoadSegments.Select(s => s.LoadSegment.Code)));
            }

            return sb.ToString();
        }

        /// <summary>
        /// Each row view model receives this variant as its parent, which lets a row call
        /// PackagesChanged. New rows are created with a back-reference to this model.
        /// </summary>
        [ChildViewModel]
        public NestedObservableCollection<RateVariantMatrixRow, RateVariantMatrixRowViewModel> MatrixRows
        {
            get
            {
                if (_matrixRows == null)
                {
                    if (Model.MatrixRows == null)
                    {
                        Model.MatrixRows = new List<RateVariantMatrixRow>();
                    }
                    _matrixRows = new NestedObservableCollection<RateVariantMatrixRow, RateVariantMatrixRowViewModel>(
                        Model.MatrixRows, a => new RateVariantMatrixRowViewModel(this, a, Dictionaries, _eventAggregator),
                        () => new RateVariantMatrixRow {RateVariant = Model});
                    ChangesAndErrorsTracker.AddObjects(_matrixRows);
                }

                return _matrixRows;
            }
        }

        /// <summary>
        /// Columns flagged IsDeleted are filtered out of the view. Sorting by SortOrder happens
        /// once, at creation, through the NestedObservableCollectionEx type.
        /// </summary>
        [ChildViewModel]
        public NestedObservableCollection<RateVariantMatrixColumn, RateVariantMatrixColumnViewModel> MatrixColumns
        {
            get
            {
                if (_matrixColumns == null)
                {
                    if (Model.MatrixColumns == null)
                    {
                        Model.MatrixColumns = new List<RateVariantMatrixColumn>();
                    }
                    _matrixColumns = new FilterableNestedObservableCollection<RateVariantMatrixColumn, RateVariantMatrixColumnViewModel>(
                        Model.MatrixColumns, a => new RateVariantMatrixColumnViewModel(a, Context),
                        () => new RateVariantMatrixColumn {RateVariant = Model}, a => !a.IsDeleted);
                    ((NestedObservableCollectionEx<RateVariantMatrixColumn, RateVariantMatrixColumnViewModel>)_matrixColumns).Sort(a => a.SortOrder);
                    ChangesAndErrorsTracker.AddObjects(_matrixColumns);
                }

                return _matrixColumns;
            }
        }
        
        /// <summary>
        /// Built over all variants of the owning rate and filtered to those whose BaseRateVariantId
        /// equals this model's Id (checked only when the model is not new) or whose BaseRateVariant
        /// reference is this model.
        /// </summary>
        [ChildViewModel]
        public NestedObservableCollection<RateVariant, RateVariantViewModel> ChildrenVariants
        {
            get
            {
                if (_childrenVariants == null)
                {
                    _childrenVariants =
                        new FilterableNestedObservableCollection<RateVariant, RateVariantViewModel>(
                            Rate.Model.RateVariants, a => NewChildRateVariantViewModel(Rate, this, a, Dictionaries),
                            a => (!Model.IsNew && a.BaseRateVariantId == Model.Id) || a.BaseRateVariant == Model);
                    ChangesAndErrorsTracker.AddObjects(_childrenVariants);
                }

                return _childrenVariants;
            }
        }

        /// <summary>
        /// Every child view model is created through this method, so a derived class can override
        /// it to produce its own child type.
        /// </summary>
        protected virtual RateVariantViewModel NewChildRateVariantViewModel(RateViewModel rate, RateVariantViewModel parentRateVariant,
            RateVariant rv, DictionaryRegistry dictionaries)
        {
            return new RateVariantViewModel(rate, rv, Context, _eventAggregator);
        }

        /// <summary>
        /// Read from the owning rate on every access, with no caching here.
        /// </summary>
        public CurrencyViewModel Currency => Rate.Currency;

        /// <summary>
        /// Lazily yields descendants depth-first in pre-order. For a variant A with children B and
        /// D, where B has child C, the order is B, C, D.
        /// </summary>
        public IEnumerable<RateVariantViewModel> EnumerateChildren()
        {
            foreach (var rv in ChildrenVariants)
            {
                yield return rv;
                foreach (var c in rv.EnumerateChildren())
                {
                    yield return c;
                }
            }
        }

        /// <summary>
        /// Backing fields for the lazily built collection properties above. Each stays null until
        /// its property is first read.
        /// </summary>
        private ManyToManyNestedCollection<RateVariantDayType, RateVariantDayTypeViewModel, DayTypeViewModel> _dayTypes;
        private ManyToManyNestedCollection<RateVariantLoadSegment, RateVariantLoadSegmentViewModel, LoadSegmentViewModel> _loadSegments;
        private NestedObservableCollection<RateVariantMatrixColumn, RateVariantMatrixColumnViewModel> _matrixColumns;
        private NestedObservableCollection<RateVariantMatrixRow, RateVariantMatrixRowViewModel> _matrixRows;
        private ManyToManyNestedCollection<RateVariantRateStayPeriod, RateVariantRateStayPeriodViewModel, RateStayPeriodViewModel> _rateStayPeriods;
        private ManyToManyNestedCollection<RateVariantSeasonCode, RateVariantSeasonCodeViewModel, SeasonCodeViewModel> _seasonCodes;
        private NestedObservableCollection<RateVariant, RateVariantViewModel> _childrenVariants;



    }
}
