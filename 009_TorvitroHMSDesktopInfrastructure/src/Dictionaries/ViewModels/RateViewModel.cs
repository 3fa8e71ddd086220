/*
 * Wraps a Rate entity for editing: scalar properties read and write Model fields and raise change
 * notifications, and id fields are resolved to view models through the Dictionaries lookups. The
 * child collections (applicable room types, packages, stay periods and rate variants) are built
 * lazily on first get. Each getter first creates an empty model list if the entity has none, so
 * edits to the collection land in the entity. Rate variants form a tree: RateVariants holds the
 * top-level entries, AllRateVariants caches a flattened walk of the whole tree, and the
 * default-variant and base-variant helpers search that tree. GetBaseRateVariantCandidates also
 * follows the BaseRate chain into other rates, using a visited set so that looping chains end.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Collections.ObjectModel;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Entities;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Formulas;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Prism.Events;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RateViewModel : PropertySpecificDictionaryViewModel<Rate>
    {
        /// <summary>
        /// Flattened cache of every variant in the tree. It is filled only the first time
        /// AllRateVariants is read, and nothing in this class clears it.
        /// </summary>
        private ObservableCollection<RateVariantViewModel> _allRateVariants;
        private ManyToManyNestedCollection<RateApplicablePackage, RateApplicablePackageViewModel, PackageViewModel> _applicablePackages;
        private ManyToManyNestedCollection<RateApplicableRoomType, RateApplicableRoomTypeViewModel, RoomTypeViewModel> _applicableRoomTypes;
        private NestedObservableCollection<RateStayPeriod, RateStayPeriodViewModel> _rateStayPeriods;
        private NestedObservableCollection<RateVariant, RateVariantViewModel> _rateVariants;
        /// <summary>
        /// Cache for AvailableRates. The StayChargeUnit setter resets it to null so that the next
        /// read rebuilds the list for the new unit.
        /// </summary>
        private IEnumerable _availableRates;

        public RateCategory Category
        {
            // The entity keeps the category in its EntityEnum stored form. Parse turns it into the
            // enum here, and the cast in the setter converts it back.
            get { return EntityEnum<RateCategory>.Parse(Model.Category); }
            set
            {
                Model.Category = (EntityEnum<RateCategory>)value;
                OnPropertyChanged("Category");
            }
        }

        public DateTime StartDate
        {
            get { return Model.Range.DateTimeFrom; }
            set
            {
                Model.Range.DateTimeFrom = value;
                // Keeps the range ordered. If the new start falls after the current end, the end
                // is moved to one day after the start, e.g. end 5th, new start 10th gives end
                // 11th.
                if (value > Model.Range.DateTimeTo)
                {
                    Model.Range.DateTimeTo = value.AddDays(1);
                }
                OnPropertyChanged("StartDate");
            }
        }

        public DateTime EndDate
        {
            get { return Model.Range.DateTimeTo; }
            // Unlike StartDate, this setter does no ordering check against the start.
            set
            {
                Model.Range.DateTimeTo = value;
                OnPropertyChanged("EndDate");
            }
        }

        public MarketSegmentViewModel MarketSegment
        {
            // Looked up by id on each read. A cleared segment is stored as id 0, which the lookup
            // receives as is.
            get { return Dictionaries.MarketSegment.Get(Model.MarketSegmentId); }
            set
            {
                // A null selection stores 0 rather than null, because this id is written as a
                // plain number.
                Model.MarketSegmentId = value == null ? 0 : value.Id;
                OnPropertyChanged("MarketSegment");
            }
        }

        public bool IsNegotiated
        {
            get { return Model.IsNegotiated; }
            set
            {
                Model.IsNegotiated = value;
                OnPropertyChanged("IsNegotiated");
            }
        }

        public bool IsAuxiliary
        {
            get { return Model.IsAuxiliary; }
            set
            {
                Model.IsAuxiliary = value;
                OnPropertyChanged("IsAuxiliary");
            }
        }

        public bool AllowComission
        {
            get { return Model.AllowComission; }
            set
            {
                Model.AllowComission = value;
                OnPropertyChanged("AllowComission");
            }
        }

        public bool IsAreaBased
        {
            get { return Model.IsAreaBased; }
            set
            {
                Model.IsAreaBased = value;
                OnPropertyChanged("IsAreaBased");
            }
        }

        /// <summary>
        /// Re-evaluated whenever StayChargeUnit changes, as declared by the attribute.
        /// </summary>
        [AffectedByProperties("StayChargeUnit")]
        public bool AllowDayUseEnabled
        {
            get
            {
                // Day use can be toggled only when the stay is not charged by the hour.
                return StayChargeUnit != StayChargeUnit.Hour;
            }
        }

        public bool AllowDayUse
        {
            get { return Model.AllowDayUse; }
            set
            {
                Model.AllowDayUse = value;
                OnPropertyChanged("AllowDayUse");
            }
        }

        public bool ForceDefaultPackages
        {
            get { return Model.ForceDefaultPackages; }
            set
            {
                Model.ForceDefaultPackages = value;
                OnPropertyChanged("ForceDefaultPackages");
            }
        }

        public string Description
        {
            get { return Model.Description; }
            set
            {
                // An unchanged value returns early, so no change notification is raised.
                if (Model.Description == value)
                {
                    return;
                }
                Model.Description = value;
                OnPropertyChanged("Description");
            }
        }

        public TransactionCodeViewModel StayTransactionCode
        {
            get { return Dictionaries.TransactionCode.Get(Model.StayTransactionCodeId); }
            set
            {
                Model.StayTransactionCodeId = value == null ? 0 : value.Id;
                OnPropertyChanged("StayTransactionCode");
            }
        }

        public CurrencyViewModel Currency
        {
            get { return Dictionaries.Currency.Get(Model.CurrencyId); }
            set
            {
                Model.CurrencyId = value == null ? 0 : value.Id;
                OnPropertyChanged("Currency");
            }
        }

        public decimal? MaxEarlyInHoursCount
        {
            get { return Model.MaxEarlyInHoursCount; }
            set
            {
                // Compares the decimal input with the stored int value. The cast below truncates
                // the fraction, so 2.7 is stored as 2 and read back as 2.
                if (Model.MaxEarlyInHoursCount == value)
                {
                    return;
                }
                Model.MaxEarlyInHoursCount = (int?)value;
                OnPropertyChanged("MaxEarlyInHoursCount");
            }
        }

        public decimal? MaxLateOutHoursCount
        {
            get { return Model.MaxLateOutHoursCount; }
            set
            {
                // Same truncation as MaxEarlyInHoursCount: only the whole-hour part of the input
                // is kept.
                if (Model.MaxLateOutHoursCount == value)
                {
                    return;
                }
                Model.MaxLateOutHoursCount = (int?)value;
                OnPropertyChanged("MaxLateOutHoursCount");
            }
        }

        public int? MinLos
        {
            get { return Model.MinLos; }
            set
            {
                Model.MinLos = value;
                OnPropertyChanged("MinLos");
            }
        }

        public int? MaxLos
        {
            get { return Model.MaxLos; }
            set
            {
                Model.MaxLos = value;
                OnPropertyChanged("MaxLos");
            }
        }

        public bool UseDailyPrices
        {
            get { return Model.UseDailyPrices; }
            set
            {
                Model.UseDailyPrices = value;
                OnPropertyChanged("UseDailyPrices");
            }
        }

        [ChildViewModel]
        public RateViewModel BaseRate
        {
            // Resolved through the rate dictionary from the nullable BaseRateId.
            // GetBaseRateVariantCandidates walks this link from rate to rate.
            get { return Dictionaries.Rate.Get(Model.BaseRateId); }
            set
            {
                // Unlike the dictionary ids above, a cleared base rate is stored as null rather
                // than 0.
                Model.BaseRateId = value?.Id;
                OnPropertyChanged("BaseRate");
            }
        }

        [ChildViewModel]
        public RateViewModel ModifierRate
        {
            get { return Dictionaries.Rate.Get(Model.ModifierRateId); }
            set
            {
                Model.ModifierRateId = value?.Id;
                OnPropertyChanged("ModifierRate");
            }
        }

        public IEnumerable<RateViewModel> AvailableAddedRates
        {
            // Only active rates marked auxiliary are offered as added rates.
            get { return Dictionaries.Rate.GetAllActive().Where(x => x.IsAuxiliary); }
        }

        public IEnumerable<RateViewModel> AvailableBaseRates
        {
            // Leaves out this rate and any rate whose base is already this one, so a two-rate loop
            // cannot be picked here. Longer loops are not filtered, which is why candidate lookup
            // keeps a visited set.
            get { return Dictionaries.Rate.GetAllActive().Where(x => x.Id != Model.Id && x.Model.BaseRateId != Model.Id); }
        }

        public decimal BaseRateDiscountAmount
        {
            get { return Model.BaseRateDiscountAmount; }
            set
            {
                Model.BaseRateDiscountAmount = value;
                OnPropertyChanged("BaseRateDiscountAmount");
            }
        }

        public DiscountUnit BaseRateDiscountUnits
        {
            get { return Model.BaseRateDiscountUnits; }
            set
            {
                Model.BaseRateDiscountUnits = value;
                OnPropertyChanged("BaseRateDiscountUnits");
            }
        }

        public bool AllowReservationDiscount
        {
            get { return Model.AllowReservationDiscount; }
            set
            {
                Model.AllowReservationDiscount = value;
                OnPropertyChanged("AllowReservationDiscount");
            }
        }

        /// <summary>
        /// Declares that changing the unit also refreshes AvailableRates.
        /// </summary>
        [AffectsProperty("AvailableRates")]
        public StayChargeUnit StayChargeUnit
        {
            get { return EntityEnum<StayChargeUnit>.Parse(Model.StayChargeUnit); }
            set
            {
                // Compares stored string forms. Setting the same unit returns before the
                // AvailableRates cache is dropped or any notification is raised.
                if (Model.StayChargeUnit == (string)(EntityEnum<StayChargeUnit>)value)
                {
                    return;
                }
                Model.StayChargeUnit = (EntityEnum<StayChargeUnit>)value;
                // Drops the cached list so that AvailableRates calls CreateHourRatesView again
                // with the new unit.
                _availableRates = null;
                OnPropertyChanged("StayChargeUnit");
            }
        }

        public RateViewModel ExtraHoursArrivalRate
        {
            get { return Dictionaries.Rate.Get(Model.ExtraHoursArrivalRateId); }
            set
            {
                // Returns early only when a non-null value has the same id. Null always goes
                // through and clears the stored id.
                if (value != null && Model.ExtraHoursArrivalRateId == value.Id)
                {
                    return;
                }
                Model.ExtraHoursArrivalRateId = value?.Model.Id;
                OnPropertyChanged("ExtraHoursArrivalRate");
            }
        }

        public RateViewModel ExtraHoursDepartureRate
        {
            get { return Dictionaries.Rate.Get(Model.ExtraHoursDepartureRateId); }
            set
            {
                // Same rule as ExtraHoursArrivalRate: same id is a no-op, and null clears the
                // stored id.
                if (value != null && Model.ExtraHoursDepartureRateId == value.Id)
                {
                    return;
                }
                Model.ExtraHoursDepartureRateId = value?.Model.Id;
                OnPropertyChanged("ExtraHoursDepartureRate");
            }
        }

        public bool IgnoreDayTypeChange
        {
            get { return Model.IgnoreDayTypeChange; }
            set
            {
                Model.IgnoreDayTypeChange = value;
                OnPropertyChanged("IgnoreDayTypeChange");
            }
        }

        public bool IgnoreSeasonChange
        {
            get { return Model.IgnoreSeasonChange; }
            set
            {
                Model.IgnoreSeasonChange = value;
                OnPropertyChanged("IgnoreSeasonChange");
            }
        }

        public bool IgnoreLoadSegmentChange
        {
            get { return Model.IgnoreLoadSegmentChange; }
            set
            {
                Model.IgnoreLoadSegmentChange = value;
                OnPropertyChanged("IgnoreLoadSegmentChange");
            }
        }

        public decimal RoundTo
        {
            get { return Model.RoundTo; }
            set
            {
                if (Model.RoundTo == value)
                {
                    return;
                }
                Model.RoundTo = value;
                OnPropertyChanged("RoundTo");
            }
        }

        public RoundingMode CurrencyRoundingMode
        {
            get { return Model.RoundingMode; }
            set
            {
                if (Model.RoundingMode == value)
                {
                    return;
                }
                Model.RoundingMode = value;
                OnPropertyChanged("CurrencyRoundingMode");
            }
        }

        public RateVariantViewModel DefaultRateVariant
        {
            // Searches the flattened tree, not just the top-level variants, and returns the first
            // variant flagged as default, or null if none is.
            get { return AllRateVariants.FirstOrDefault(a => a.IsDefault); }
        }

        /// <summary>
        /// Kept out of the automatic tracking by the attribute. The getter instead registers the
        /// collection with ChangesAndErrorsTracker once, when it is created.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ManyToManyNestedCollection<RateApplicableRoomType, RateApplicableRoomTypeViewModel, RoomTypeViewModel>
            ApplicableRoomTypes
        {
            get
            {
                if (_applicableRoomTypes == null)
                {
                    if (Model.ApplicableRoomTypes == null)
                    {
                        Model.ApplicableRoomTypes = new List<RateApplicableRoomType>();
                    }

                    // Offers active, non-deleted room types plus any room type this rate already
                    // links to, so existing links stay visible after a room type is deactivated or
                    // deleted. The lambdas, in order: build a fresh link view model tied to Model
                    // for a room type, read the room type id from a link, wrap an existing link
                    // entity, and create an empty link.
                    _applicableRoomTypes =
                        new ManyToManyNestedCollection<RateApplicableRoomType, RateApplicableRoomTypeViewModel,
                            RoomTypeViewModel>(Dictionaries.RoomType.Where(
                            a =>
                                (!a.DeletedDate.HasValue && a.IsActive) ||
                                Model.ApplicableRoomTypes.Any(art => art.RoomTypeId == a.Id)),
                            a =>
                                new RateApplicableRoomTypeViewModel(
                                    new RateApplicableRoomType
                                    {
                                        Rate = Model,
                                        RoomTypeId = a.Model.Id
                                    }, Dictionaries),
                            proxy => proxy.Model.RoomTypeId,
                            Model.ApplicableRoomTypes,
                            a => new RateApplicableRoomTypeViewModel(a, Dictionaries),
                            () => new RateApplicableRoomType());
                    // Registration happens inside the null check, so the collection is added to
                    // the tracker only once.
                    ChangesAndErrorsTracker.AddObjects(_applicableRoomTypes);
                    // Hook for subclasses, called once right after the collection is first built.
                    OnApplicableRoomTypesCreated(_applicableRoomTypes);
                }
                return _applicableRoomTypes;
            }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public IEnumerable AvailableRates
        {
            // Built on first read and reused until the StayChargeUnit setter clears it.
            get { return _availableRates ?? (_availableRates = Dictionaries.CreateHourRatesView(StayChargeUnit)); }
        }

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public ManyToManyNestedCollection<RateApplicablePackage, RateApplicablePackageViewModel, PackageViewModel>
            ApplicablePackages
        {
            get
            {
                if (_applicablePackages == null)
                {
                    if (Model.ApplicablePackages == null)
                    {
                        Model.ApplicablePackages = new List<RateApplicablePackage>();
                    }

                    // Same pattern as ApplicableRoomTypes: active packages plus already-linked
                    // ones. Here a new link also gets the Package navigation object, not just its
                    // id.
                    _applicablePackages =
                        new
                            ManyToManyNestedCollection
                            <
                                RateApplicablePackage,
                                RateApplicablePackageViewModel,
                                PackageViewModel>(Dictionaries.Package.Where(a => (!a.DeletedDate.HasValue && a.IsActive) ||
                                                                                  Model.ApplicablePackages.Any(
                                                                                      ap => ap.PackageId == a.Id)),
                                a =>
                                    new RateApplicablePackageViewModel(
                                        new RateApplicablePackage
                                        {
                                            Rate = Model,
                                            Package = a.Model,
                                            PackageId = a.Model.Id
                                        }, Dictionaries),
                                proxy => proxy.Model.PackageId,
                                Model.ApplicablePackages,
                                a => new RateApplicablePackageViewModel(a, Dictionaries),
                                () => new RateApplicablePackage());
                    // Tracked manually for the same reason as the room type collection. Unlike
                    // room types, no creation hook is called.
                    ChangesAndErrorsTracker.AddObjects(_applicablePackages);
                }
                return _applicablePackages;
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<RateStayPeriod, RateStayPeriodViewModel> RateStayPeriods
        {
            get
            {
                if (_rateStayPeriods == null)
                {
                    if (Model.RateStayPeriods == null)
                    {
                        Model.RateStayPeriods = new List<RateStayPeriod>();
                    }
                    // NewRateStayPeriod is passed as the factory, so each new period gets its stay
                    // bounds from the periods already present.
                    _rateStayPeriods =
                        new NestedObservableCollection<RateStayPeriod, RateStayPeriodViewModel>(Model.RateStayPeriods,
                            a => new RateStayPeriodViewModel(a), NewRateStayPeriod);
                }
                return _rateStayPeriods;
            }
        }

        [ChildViewModel]
        public NestedObservableCollection<RateVariant, RateVariantViewModel> RateVariants
        {
            get
            {
                if (_rateVariants == null)
                {
                    if (Model.RateVariants == null)
                    {
                        Model.RateVariants = new List<RateVariant>();
                    }
                    // The filter keeps variants with no base variant id, and also those whose base
                    // id matches no variant in AllRateVariants. Variants nested under a known
                    // parent are therefore reached through their parent rather than listed here.
                    _rateVariants = new FilterableNestedObservableCollection<RateVariant, RateVariantViewModel>(
                        Model.RateVariants,
                        a => NewRateVariantViewModel(this, a, Context),
                        CreateRateVariant, a => !a.BaseRateVariantId.HasValue || !AllRateVariants.Any(rv => rv.Model.Id == a.BaseRateVariantId));
                }
                return _rateVariants;
            }
            set
            {
                // Replacing the collection does not rebuild the AllRateVariants cache.
                _rateVariants = value;
                OnPropertyChanged("RateVariants");
            }
        }

        [ChildViewModel]
        public ObservableCollection<RateVariantViewModel> AllRateVariants
        {
            get
            {
                if (_allRateVariants == null)
                {
                    _allRateVariants = new ObservableCollection<RateVariantViewModel>();
                    // The Contains check keeps each view model once if the walk reaches it more
                    // than once.
                    foreach (var item in EnumerateRateVariants())
                    {
                        if (!_allRateVariants.Contains(item))
                        {
                            _allRateVariants.Add(item);
                        }
                    }
                }
                return _allRateVariants;
            }
        }

        public RateViewModel(Rate model, ViewModelContext context)
            : base(model, context)
        {
            // Loads the entity into the base view model state once the base constructor has stored
            // the model and context.
            UpdateModel(model);
        }

        protected virtual void OnApplicableRoomTypesCreated(
            ManyToManyNestedCollection<RateApplicableRoomType, RateApplicableRoomTypeViewModel, RoomTypeViewModel> coll)
        {
        }

        /// <summary>
        /// Picks stay-length bounds that continue the existing periods. With no periods the new one
        /// is 1..1. If an open-ended period exists (e.g. 3..open), it is closed at 3..3 and the new
        /// one becomes 4..open. Otherwise the new period starts one past the highest maximum, e.g.
        /// 1..1 and 2..5 give 6..6.
        /// </summary>
        private RateStayPeriod NewRateStayPeriod()
        {
            var rsp = new RateStayPeriod();
            rsp.Rate = Model;
            // Reads the collection this factory belongs to. By the time the factory runs, that
            // collection already exists.
            if (RateStayPeriods.Count == 0)
            {
                rsp.MinStayLength = 1;
                rsp.MaxStayLength = 1;
            }
            else
            {
                // Only the first period with no maximum is treated as the open upper bound.
                RateStayPeriodViewModel uppedBoundary = RateStayPeriods.FirstOrDefault(a => !a.MaxStayLength.HasValue);
                if (uppedBoundary != null)
                {
                    uppedBoundary.MaxStayLength = uppedBoundary.MinStayLength;
                    rsp.MinStayLength = uppedBoundary.MinStayLength + 1;
                    rsp.MaxStayLength = null;
                }
                else
                {
                    // In this branch every period has a maximum, since an open one would have been
                    // found above, so reading Value is covered here.
                    rsp.MinStayLength = RateStayPeriods.Max(a => a.MaxStayLength.Value) + 1;
                    rsp.MaxStayLength = rsp.MinStayLength;
                }
            }

            return rsp;
        }

        protected virtual RateVariantViewModel NewRateVariantViewModel(RateViewModel rate, RateVariant rv,
            ViewModelContext context)
        {
            // Builds the view model with this rate as owner and the shared event aggregator.
            // Subclasses can override it to return a derived variant type.
            return new RateVariantViewModel(this, rv, context, EventAggregator);
        }

        private RateVariant CreateRateVariant()
        {
            // A new variant starts with no name and no base variant, so the RateVariants filter
            // lists it at the top level.
            return new RateVariant
            {
                Rate = Model,
                BaseRateVariant = null,
                Name = null
            };
        }

        /// <summary>
        /// Walks the tree lazily: each top-level variant is followed by everything its
        /// EnumerateChildren yields, before moving to the next top-level variant.
        /// </summary>
        private IEnumerable<RateVariantViewModel> EnumerateRateVariants()
        {
            foreach (RateVariantViewModel rateVariant in RateVariants)
            {
                yield return rateVariant;
                foreach (RateVariantViewModel res in rateVariant.EnumerateChildren())
                {
                    yield return res;
                }
            }
        }

        /// <summary>
        /// Only acts when value is true. It then clears IsDefault on the first other variant
        /// flagged as default. It does not set the flag on the given variant itself, and passing
        /// false changes nothing.
        /// </summary>
        public void SetDefaultVariantState(RateVariantViewModel rateVariant, bool value)
        {
            RateVariantViewModel defaultRateVariant =
                EnumerateRateVariants().FirstOrDefault(a => a.IsDefault && !Equals(a, rateVariant));
            if (value && defaultRateVariant != null)
            {
                defaultRateVariant.IsDefault = false;
            }
        }

        /// <summary>
        /// Lists variants that may serve as the base of the given variant: all variants in this
        /// rate's tree, breadth first, then those of the base rate chain. The visited set is shared
        /// across the recursive calls.
        /// </summary>
        public IEnumerable<RateVariantViewModel> GetBaseRateVariantCandidates(RateVariantViewModel rateVariantViewModel,
            HashSet<RateViewModel> visitedNodes = null)
        {
            if (visitedNodes == null)
            {
                visitedNodes = new HashSet<RateViewModel>();
            }

            // Marks this rate before following BaseRate, so a chain that leads back here stops
            // instead of recursing forever.
            visitedNodes.Add(this);
            var queue = new Queue<RateVariantViewModel>(RateVariants);
            while (queue.Count > 0)
            {
                RateVariantViewModel rvvm = queue.Dequeue();
                // The variant being edited is skipped before its children are queued, so neither
                // it nor any of its descendants is offered as a base. Otherwise the variant tree
                // could become a loop.
                if (Equals(rvvm, rateVariantViewModel))
                {
                    continue;
                }

                foreach (RateVariantViewModel childVariant in rvvm.ChildrenVariants)
                {
                    queue.Enqueue(childVariant);
                }
                yield return rvvm;
            }

            // Stops at rates already visited. For example, with A based on B and B based on A, the
            // walk visits A, then B, finds A in the set and ends there.
            if (BaseRate != null && !visitedNodes.Contains(BaseRate))
            {
                foreach (RateVariantViewModel variant in BaseRate.GetBaseRateVariantCandidates(rateVariantViewModel, visitedNodes))
                {
                    yield return variant;
                }
            }
        } 
    }
}
