/*
 * Edits a booking's arrival and departure date-times and its stay charge unit while keeping them
 * consistent with a unit count derived from the span. The DateFrom, DateTo, StayChargeUnit and
 * UnitsCount setters each work out a new pair of dates and pass it to SetDates. SetDates writes
 * both dates to the model, then either re-applies a given unit count through the UnitsCount setter
 * or raises the DateFrom/DateTo notifications and publishes an availability-and-rate event. The
 * date setters also raise DateChanged, and unit changes publish a stay-unit event on the booking
 * event aggregator. The remaining properties give bounds and display text for the editor, worked
 * out from the same dates.
 */
using System;
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Common.Booking.Events;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Prism.Events;
using Quirco.Common.Infrastructure.Formatting;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.Common.Booking.Booking
{
    public sealed class BookingDateRangeViewModel : ViewModel<BookingDateRange>
    {
        private readonly IEventAggregator _bookingEventAggregator;

        private readonly PropertyViewModel _property;
        private bool _allowEarlyInLateOut;

        private bool _allowChangeDateIn = true;
        private bool _allowChangeDateOut = true;
        private bool _allowStayChargeUnitChange = true;
        private DateTime? _maxDateTo;
        private DateTime _minDateFrom;
        private readonly ICollection<StayChargeUnit> _stayChargeUnits;
        private bool _syncOutTime;

        public BookingDateRangeViewModel(IEventAggregator bookingEventAggregator, BookingDateRange model, PropertyViewModel property,
                                         ICollection<StayChargeUnit> stayChargeUnits)
        {
            _bookingEventAggregator = bookingEventAggregator;
            _property = property;

            // When the property forbids past changes, the earliest arrival is the property's
            // current date; with no property, or when past changes are allowed, it is one year
            // before today.
            if (_property != null && !_property.Model.AllowPastDataChanges())
            {
                MinDateFrom = _property.CurrentDate;
            }
            else
            {
                MinDateFrom = DateTime.Today.AddYears(-1);
            }

            _stayChargeUnits = stayChargeUnits;
            // UpdateModel is called only after the unit list and lower date bound are in place.
            UpdateModel(model);
        }

        [UiAspect]
        public bool SyncOutTime
        {
            get { return _syncOutTime; }
            set
            {
                _syncOutTime = value;
                OnPropertyChanged("SyncOutTime");
            }
        }

        public StayChargeUnit StayChargeUnit
        {
            get { return Model.StayChargeUnit; }
            set
            {
                // Assigning the current unit returns early, so no dates are recalculated and no
                // event is published.
                if (Model.StayChargeUnit == value)
                    return;

                Model.StayChargeUnit = value;

                var dateTo = DateTo;
                var unitsCount = UnitsCount;

                // Switching to Hour resets the stay to two hours from arrival. In this case, once
                // SetDates has run, the getter already returns 2, so the UnitsCount setter returns
                // without changing anything.
                if (Model.StayChargeUnit == StayChargeUnit.Hour)
                {
                    unitsCount = 2;
                    dateTo = DateFrom.AddHours(unitsCount);
                }
                else if (DateTo.Date == DateFrom.Date)
                {
                    unitsCount = 1;
                }
                // The dates are written first, with notifications, and the count is applied
                // afterwards so that it is recalculated under the new unit.
                SetDates(DateFrom, dateTo);
                UnitsCount = unitsCount;

                OnPropertyChanged("StayChargeUnit");
                OnStayChargeUnitChanged();
            }
        }

        public ICollection<StayChargeUnit> StayChargeUnits
        {
            get { return _stayChargeUnits; }
        }

        public DateTime DateFrom
        {
            get { return Model.DateTimeFrom; }
            set
            {
                // The past-date check runs before the equality check, so even an unchanged value
                // can throw. When past changes are forbidden, _property must be non-null.
                if (!_property.Model.AllowPastDataChanges() && _property.CurrentDate > value)
                {
                    throw new ArgumentException(
                        string.Format("Дата заезда брони ({0}) не может быть в прошлом (текущая дата: {1})", value,
                                      _property.CurrentDate.ToShortDateString()));
                }

                if (Model.DateTimeFrom == value)
                    return;

                var dateTo = DateTo;

                // For nightly stays at a property with no night check-in time, syncing moves the
                // departure time-of-day to the new arrival time while keeping the departure date.
                if (SyncOutTime)
                {
                    if (!_property.NightCheckinTime.HasValue && StayChargeUnit == StayChargeUnit.Night)
                    {
                        dateTo = dateTo.Date + value.TimeOfDay;
                    }
                }

                // UnitsCount is read here on the old dates. Departure is pushed to two hours after
                // arrival only for an empty stay or a one-unit Day stay; otherwise the count
                // re-applied below moves departure.
                if (value >= dateTo)
                {
                    if (UnitsCount == 0 || (StayChargeUnit == StayChargeUnit.Day && UnitsCount == 1))
                    {
                        dateTo = value.AddHours(2);
                    }
                }

                var dateChanged = dateTo != DateTo;

                // The old unit count is evaluated before the model is written, so the stay keeps
                // its length. For example, with Night from 14:00 on the 10th to 12:00 on the 12th,
                // moving arrival to 14:00 on the 11th gives a count of 1 against the old 2, so
                // departure becomes 12:00 on the 13th.
                SetDates(value, dateTo, UnitsCount);

                if (Model. DateTimeFrom.Date == value.Date)
                {
                    OnAvailabilityParamsChanged();
                }

                if (dateChanged)
                {
                    OnPropertyChanged("DateTo");
                }

                OnPropertyChanged("DateFrom");
                OnDateChanged();
            }
        }

        public DateTime DateTo
        {
            get { return Model.DateTimeTo; }
            set
            {
                if (!_property.Model.AllowPastDataChanges() && _property.CurrentDate > value)
                {
                    throw new ArgumentException(
                        string.Format("Дата выезда брони ({0}) не может быть в прошлом (текущая дата: {1})", value,
                                      _property.CurrentDate.ToShortDateString()));
                }

                if (Model.DateTimeTo == value)
                    return;

                // A departure later than MaxDateTo is clamped to it rather than rejected.
                if (MaxDateTo != null)
                {
                    if (value > MaxDateTo.Value)
                    {
                        value = MaxDateTo.Value;
                    }
                }

                // Going through the DateFrom setter applies its checks, and it may adjust
                // departure again. For example, with arrival at 14:00 on the 10th, setting
                // departure to 12:00 that day moves arrival to 10:00.
                if (DateFrom >= value)
                {
                    DateFrom = value.AddHours(-2);
                    OnPropertyChanged("DateFrom");
                }

                // No unit count is passed here, so the value set as departure is kept as is, and
                // SetDates raises the notifications and the availability event.
                SetDates(DateFrom, value);

                OnPropertyChanged("DateTo");
                OnDateChanged();
            }
        }

        [AffectedByProperties("DateFrom", "DateTo", "StayChargeUnit")]
        public int UnitsCount
        {
            get
            {
                // Hours are truncated, so a 2.5-hour stay counts as 2.
                if (StayChargeUnit == StayChargeUnit.Hour)
                {
                    return (int) (DateTo - DateFrom).TotalHours;
                }
                if (StayChargeUnit == StayChargeUnit.Month)
                {
                    return Model.GetTotalMonths();
                }

                // Night and any other unit count calendar days, ignoring times. For example, 14:00
                // on the 10th to 12:00 on the 12th is 2.
                var result = (int) (DateTo.Date - DateFrom.Date).TotalDays;

                if (StayChargeUnit == StayChargeUnit.Day)
                {
                    // A Day stay counts the started final day when departure is later in the day
                    // than arrival. For example, 10:00 on the 10th to 12:00 on the 11th is 1 + 1 =
                    // 2.
                    if (DateTo.TimeOfDay > DateFrom.TimeOfDay)
                    {
                        result += 1;
                    }
                }

                return result;
            }
            set
            {
                if (UnitsCount == value)
                {
                    return;
                }

                DateTime dateTo;

                if (StayChargeUnit == StayChargeUnit.Hour)
                {
                    dateTo = DateFrom.AddHours(value);
                }
                else if (StayChargeUnit == StayChargeUnit.Month)
                {
                    dateTo = DateFrom.AddMonths(value);
                }
                else if (StayChargeUnit == StayChargeUnit.Day)
                {
                    // This mirrors the getter's extra day. With arrival at 10:00 and departure at
                    // 12:00, a value of 2 gives 12:00 on the following day, and the getter returns
                    // 2 again.
                    if (DateTo.TimeOfDay > DateFrom.TimeOfDay)
                    {
                        dateTo = DateFrom.AddDays(value - 1).Date + DateTo.TimeOfDay;
                    }
                    else
                    {
                        dateTo = DateFrom.AddDays(value).Date + DateTo.TimeOfDay;
                    }
                }
                else
                {
                    dateTo = DateFrom.AddDays((value)).Date + DateTo.TimeOfDay;
                }

                // A count of zero or less, which would put departure at or before arrival, falls
                // back to a two-hour stay.
                if (dateTo <= DateFrom)
                {
                    dateTo = DateFrom.AddHours(2);
                }

                // Departure earlier than the property's current date moves to that day and keeps
                // its time-of-day. This step uses _property without a null check.
                if (dateTo < _property.CurrentDate)
                {
                    dateTo = _property.CurrentDate.Date + dateTo.TimeOfDay;
                }

                SetDates(DateFrom, dateTo);

                OnPropertyChanged("UnitsCount");
            }
        }

        /// <summary>
        /// When unitsCount is passed, the UnitsCount setter recalculates departure from the new
        /// arrival. If the count already matches, no notification is raised here, and callers raise
        /// their own.
        /// </summary>
        private void SetDates(DateTime dateTimeFrom, DateTime dateTimeTo, int? unitsCount = null)
        {
            Model.DateTimeFrom = dateTimeFrom;
            Model.DateTimeTo = dateTimeTo;

            if (unitsCount != null)
            {
                UnitsCount = unitsCount.Value;
            }
            else
            {
                OnPropertyChanged("DateFrom");
                OnPropertyChanged("DateTo");
                OnAvailabilityParamsChanged();
            }
        }

        [UiAspect]
        public DateTime MinDateFrom
        {
            get { return _minDateFrom; }
            set
            {
                _minDateFrom = value;
                OnPropertyChanged("MinDateFrom");
            }
        }

        [UiAspect]
        [AffectedByProperties("DateFrom", "MinDateFrom")]
        public DateTime MinDateTo
        {
            get
            {
                // The later of arrival and MinDateFrom, so a departure picker cannot go before
                // either of them.
                if (DateFrom > MinDateFrom)
                {
                    return DateFrom;
                }
                return MinDateFrom;
            }
        }

        [UiAspect]
        [AffectedByProperties("DateFrom", "MinDateFrom")]
        public TimeSpan MinTimeTo
        {
            get
            {
                // On a same-day stay, departure must be at least one hour after arrival; otherwise
                // there is no time limit.
                if (DateFrom.Date == DateTo.Date)
                {
                    return DateFrom.AddHours(1).TimeOfDay;
                }
                return new TimeSpan();
            }
        }

        [UiAspect]
        public DateTime? MaxDateTo
        {
            get { return _maxDateTo; }
            set
            {
                _maxDateTo = value;
                OnPropertyChanged("MaxDateTo");
            }
        }

        [UiAspect]
        [AffectedByProperties("MaxDateTo")]
        public DateTime? MaxDateFrom
        {
            get
            {
                if (_maxDateTo == null)
                {
                    return null;
                }

                // Arrival may be at most one day before the latest departure.
                return _maxDateTo.GetValueOrDefault().AddDays(-1);
            }
        }

        [UiAspect]
        [AffectedByProperties("MaxDateTo", "DateTo", "StayChargeUnit", "DateFrom")]
        public int MaxUnitsCount
        {
            get
            {
                if (MaxDateTo != null)
                {
                    if (StayChargeUnit == StayChargeUnit.Hour)
                    {
                        return (int) (MaxDateTo.Value - DateFrom).TotalHours;
                    }

                    // Like UnitsCount, this counts calendar days, plus one for Day. Unlike
                    // UnitsCount, the extra Day unit is always added, whatever the times.
                    var result = (int) (MaxDateTo.Value.Date - DateFrom.Date).TotalDays;

                    if (StayChargeUnit == StayChargeUnit.Day)
                        result += 1;

                    return result;
                }
                // Without a departure limit, fixed caps apply: 8760 hours, which is 365 × 24, or
                // 365 units.
                if (StayChargeUnit == StayChargeUnit.Hour)
                {
                    return 8760; //year 
                }
                return 365;
            }
        }


        [UiAspect]
        [AffectedByProperties("MaxDateTo", "MinDateTo", "DateTo", "StayChargeUnit")]
        public int MinUnitsCount
        {
            get
            {
                if (StayChargeUnit == StayChargeUnit.Hour)
                {
                    return 1;
                }

                // If departure is already before the property's current date, the minimum is the
                // stay's own day span, so the existing value stays within bounds.
                if (DateTo.Date < _property.CurrentDate)
                {
                    return (int)(DateTo.Date - DateFrom.Date).TotalDays;    
                }

                // Days from arrival to MinDateTo, plus one. For example, arrival on the 10th with
                // MinDateFrom on the 12th gives 3.
                return (int)(MinDateTo.Date - DateFrom.Date).TotalDays + 1;
            }
        }

        public string GetDatesStr(DateTime dateFrom, DateTime dateTo)
        {
            string dateStr = DateTimeFormatter.GetDateSpan(dateFrom, dateTo);
            if (_property == null)
                return dateStr;

            // The check-in and check-out times depend on the current unit. A missing time, or an
            // exact match, gives the standard phrase, and an earlier arrival or later departure
            // gives the early or late phrase.
            var checkinTime = _property.Model.GetCheckinTime(StayChargeUnit);
            if (checkinTime == null || dateFrom.TimeOfDay == checkinTime)
            {
                dateStr += ", check in from".Loc();
            }
            else if (dateFrom.TimeOfDay < checkinTime)
            {
                dateStr += ", early check in to".Loc();
            }
            else
            {
                dateStr += ", check in to".Loc();
            }
            dateStr += string.Format(" {0:HH:mm}", dateFrom);

            var checkoutTime = _property.Model.GetCheckoutTime(StayChargeUnit);
            if (checkoutTime == null || dateTo.TimeOfDay == checkoutTime)
            {
                dateStr += "dep. before".Loc();
            }
            else if (dateTo.TimeOfDay > checkoutTime)
            {
                dateStr += "late dep. at".Loc();
            }
            else
            {
                dateStr += "dep. at".Loc();
            }
            dateStr += string.Format(" {0:HH:mm}", dateTo);
            return dateStr;
        }

        [AffectedByProperties("DateFrom", "DateTo")]
        public string DatesStr
        {
            get
            {
                return GetDatesStr(Model.DateTimeFrom, Model.DateTimeTo);
            }
        }

        [AffectedByProperties("StayChargeUnit", "UnitsCount")]
        public string FullStayChargeUnitStr
        {
            get
            {
                return StayChargeUnit.HumanReadable(UnitsCount, true);
            }
        }

        [AffectedByProperties("StayChargeUnit", "UnitsCount")]
        public string StayChargeUnitStr
        {
            get
            {
                return StayChargeUnit.HumanReadable(UnitsCount, false);
            }
        }

        [UiAspect]
        public bool AllowEarlyInLateOut
        {
            get { return _allowEarlyInLateOut; }
            set
            {
                _allowEarlyInLateOut = value;
                OnPropertyChanged("AllowEarlyInLateOut");
            }
        }

        [AffectedByProperties("DateFrom")]
        public string ArrivalTimeStr
        {
            get { return string.Format("{0:HH:mm}", DateFrom); }
        }

        [AffectedByProperties("DateTo")]
        public string DepartureTimeStr
        {
            get { return string.Format("{0:HH:mm}", DateTo); }
        }

        [UiAspect]
        public bool AllowStayChargeUnitChange
        {
            get { return _allowStayChargeUnitChange; }
            set
            {
                _allowStayChargeUnitChange = value;
                OnPropertyChanged("AllowStayChargeUnitChange");
            }
        }

        [UiAspect]
        public bool AllowChangeDateIn
        {
            get { return _allowChangeDateIn; }
            set
            {
                _allowChangeDateIn = value;
                OnPropertyChanged("AllowChangeDateIn");
            }
        }

        [UiAspect]
        public bool AllowChangeDateOut
        {
            get { return _allowChangeDateOut; }
            set
            {
                _allowChangeDateOut = value;
                OnPropertyChanged("AllowChangeDateOut");
            }
        }


        public event EventHandler DateChanged;

        private void OnDateChanged()
        {
            var handler = DateChanged;
            if (handler != null) handler(this, EventArgs.Empty);
        }

        private void OnStayChargeUnitChanged()
        {
            _bookingEventAggregator.GetEvent<BookingStayUnitChangedEvent>().Publish(StayChargeUnit);
        }

        public void OnAvailabilityParamsChanged()
        {
            // The event carries a null payload, so subscribers get only the signal to refresh
            // availability and rates, not a booking.
            _bookingEventAggregator.GetEvent<BookingAvailabilityAndRateParamsChangedEvent>().Publish((BookingModel)null);
        }

        /// <summary>
        /// The count is applied in the current StayChargeUnit. Arrival is written straight to the
        /// model with no notification, and the UnitsCount setter then moves departure. The event is
        /// published explicitly because that setter returns early when the count already matches.
        /// </summary>
        public void SetRange(DateTime reservationStartDate, int nightsCount)
        {
            Model.DateTimeFrom = reservationStartDate;
            UnitsCount = nightsCount;
            OnAvailabilityParamsChanged();
        }
    }
}
