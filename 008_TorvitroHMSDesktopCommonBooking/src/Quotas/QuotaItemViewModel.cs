/*
 * Wraps a QuotaItem model for editing, resolving room type, rate, discount and packages from the
 * shared dictionaries by id and building child view models for layout, date range and prices
 * lazily on first read. Edits to room type, rate, discount, the guest layout and the date range
 * all go through OnQuotaItemChanged, which drops the cached layout total, raises its notification
 * and publishes the model on the injected event aggregator as a QuotaItemChangedEvent. Name and
 * stay unit changes raise only PropertyChanged. Several members are virtual and return plain
 * defaults here, so derived view models can supply booked counts, actual prices and actual
 * man-nights.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Common.Booking.BookingStay.Controls;
using Torvitro.HMS.Desktop.Common.Booking.Quotas.Events;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Prism.Events;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Torvitro.HMS.Desktop.Common.Booking.Quotas
{
    public class QuotaItemViewModel : ContextAwareViewModel<QuotaItem>
    {
        private DateRangeViewModel _dateRange;
        private LayoutViewModel _guestLayout;
        private LayoutViewModel _layoutTotal;
        private List<PackageViewModel> _packages;
        private MoneyViewModel _price;
        private MoneyViewModel _ratePrice;
        private int? _totalManNights;
        private readonly IEventAggregator _eventAggregator;

        public QuotaItemViewModel(QuotaItem model, ViewModelContext context, IEventAggregator localEventAggregator) : base(context)
        {
            // OnQuotaItemChanged publishes on this aggregator rather than a global one.
            _eventAggregator = localEventAggregator;

            UpdateModel(model);
        }

        /// <summary>
        /// Publishes the model object itself, so subscribers receive the edited instance rather
        /// than a copy.
        /// </summary>
        protected void OnQuotaItemChanged()
        {
            _layoutTotal = null;
            OnPropertyChanged(nameof(LayoutTotal));
            _eventAggregator
                .GetEvent<QuotaItemChangedEvent>()
                .Publish(Model);
        }

        public string RoomTypeCode => RoomType.Code;

        public long RoomTypeId => Model.RoomTypeId;

        [ChildViewModel]
        public RoomTypeViewModel RoomType
        {
            get
            {
                // Resolved from the dictionary on each read; nothing is cached here.
                return Dictionaries.RoomType.Get(Model.RoomTypeId);
            }
            set
            {
                // A null value always passes the check and resets the id to 0; reselecting the
                // same id is skipped, so no event fires.
                if (value == null || Model.RoomTypeId != value.Id)
                {
                    Model.RoomTypeId = value?.Model.Id ?? 0;
                    OnPropertyChanged(nameof(RoomType));
                    OnQuotaItemChanged();
                }
            }
        }
        /// <summary>
        /// Always 0 here; virtual so derived view models can report a real count.
        /// </summary>
        public virtual int BookingsCount
        { get { return 0; } }

        [ChildViewModel]

        public StayChargeUnit StayChargeUnit
        {
            get
            {
                return Model.StayChargeUnit;
            }
            set
            {
                // Does not call OnQuotaItemChanged, so no QuotaItemChangedEvent is published for a
                // unit change.
                if (Model.StayChargeUnit == value) return;
                Model.StayChargeUnit = value;
                OnPropertyChanged(nameof(StayChargeUnit));
            }
        }

        [ChildViewModel(CleaningType = ViewModelCleaningType.OnorProcess)]
        public LayoutViewModel Layout
        {
            get
            {
                // Created on first read over Model.Layout with OnQuotaItemChanged as its callback,
                // so guest layout edits republish the item.
                return _guestLayout ?? (_guestLayout = new LayoutViewModel(Dictionaries, Model.Layout, OnQuotaItemChanged));
            }
            set
            {
                _guestLayout = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Built from Model.Layout.GetTotal() and rebuilt after each item change, when PropertyChanged
        /// is raised for it.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public LayoutViewModel LayoutTotal => _layoutTotal ??
                                              (_layoutTotal = new LayoutViewModel(Dictionaries, Model.Layout.GetTotal()));

        /// <summary>
        /// Joins package codes with a comma and space, e.g. codes A and B give "A, B".
        /// </summary>
        public string PackagesStr => string.Join(", ", Packages.Select(p => p.Code));

        [ChildViewModel]
        public DateRangeViewModel DateRange => _dateRange ??
                                               (_dateRange = new DateRangeViewModel(Model.Range, OnQuotaItemChanged));

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public virtual int TotalManNights
        {
            get
            {
                // Computed once and cached; e.g. a layout total of 2 guests over a stay duration
                // of 3 gives 6.
                if (!_totalManNights.HasValue)
                {
                    _totalManNights = LayoutTotal.Total * StayDuration;
                }

                return _totalManNights.GetValueOrDefault();
            }
        }
        
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public virtual int TotalManNightsFact
        {
            get
            {
                // Always 0 here; virtual so derived view models can supply actual figures.
                return 0;
            }
        }


        /// <summary>
        /// Day units count both ends of the range: a SpanDays of 3 gives 4 for Day and 3 for any
        /// other unit.
        /// </summary>
        public int StayDuration => StayChargeUnit == StayChargeUnit.Day ? DateRange.Model.SpanDays + 1 : DateRange.Model.SpanDays;

        /// <summary>
        /// Uses the same count as StayDuration, formatted through StayChargeUnit.HumanReadable.
        /// </summary>
        public string StayDurationString => StayChargeUnit.HumanReadable(StayChargeUnit == StayChargeUnit.Day ? DateRange.Model.SpanDays + 1 : DateRange.Model.SpanDays, true);

        [ChildViewModel]
        public RateViewModel Rate
        {
            get
            {
                return Dictionaries.Rate.Get(Model.RateId);
            }
            set
            {
                // As with RoomType, null resets RateId to 0 and still republishes the item.
                if (value == null || Model.RateId != value.Id)
                {
                    Model.RateId = value?.Model.Id ?? 0;
                    OnPropertyChanged(nameof(Rate));
                    OnQuotaItemChanged();
                }
            }
        }


        /// <summary>
        /// Cached on first read from Model.Price and its currency id, and excluded from change and
        /// error tracking.
        /// </summary>
        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public virtual MoneyViewModel Price => _price ??
                                               (_price = new MoneyViewModel(Dictionaries, Model.Price, Model.PriceCurrencyId));

        [ChildViewModel(TrackInChangesAndErrorTracker = false)]
        public virtual MoneyViewModel RatePrice => _ratePrice ??
                                                   (_ratePrice = new MoneyViewModel(Dictionaries, Model.RatePrice, Model.RatePriceCurrencyId));

        /// <summary>
        /// Default to the planned prices; derived view models may override these.
        /// </summary>
        public virtual MoneyViewModel FactPrice => Price;

        public virtual MoneyViewModel FactRatePrice => RatePrice;

        public string Name
        {
            get
            {
                return Model.Name;
            }
            set
            {
                // Raises only PropertyChanged; no QuotaItemChangedEvent is published.
                Model.Name = value;
                OnPropertyChanged();
            }
        }

        [ChildViewModel]
        public List<PackageViewModel> Packages
        {
            get
            {
                // Built once from the model's package ids and stays null while Model.Packages is
                // null; the list is a snapshot of the ids at first read.
                if (_packages == null && Model.Packages != null)
                {
                    _packages =
                        new List<PackageViewModel>(Model.Packages.Select(p => Dictionaries.Package.Get(p.PackageId)));
                }
                return _packages;
            }
        }

        [ChildViewModel]
        public DiscountViewModel Discount
        {
            get
            {
                return Dictionaries.Discount.Get(Model.DiscountId);
            }
            set
            {
                if (value == null || Model.DiscountId != value.Id)
                {
                    // DiscountId is nullable, so a null value clears the discount instead of
                    // storing 0.
                    Model.DiscountId = value?.Model.Id;
                    OnPropertyChanged(nameof(Discount));
                    OnQuotaItemChanged();
                }
            }
        }
    }
}
