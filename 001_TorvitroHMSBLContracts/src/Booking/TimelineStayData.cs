/*
 * Captures, from one ReservationTimeline, the values that set the price of that stay period, and
 * compares two such captures to decide whether the price must be recomputed. All state is read
 * once in the constructor into readonly fields. A capture taken before an edit can therefore be
 * checked against one taken after it. StayPriceParametersUnchanged and AllParametersUnchanged
 * share the private field comparison; the second also requires the same room.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.Entities;

namespace Torvitro.HMS.BL.Contracts.Booking
{
    /// <summary>
    /// Класс, описывающий параметры, от которых зависит стоимость проживания в конкретные сутки.
    /// Позволяет сравнивать график на предмет изменений, требующих пересчёта.
    /// </summary>
    public class TimelineStayData
    {
        private readonly DateRange _dateRange;
        private readonly DateTime _date;
        private readonly StayDateRangeType _stayDateRangeType;
        private readonly long _sharedTimelineId;
        private readonly GuestsLayout _layout;
        private readonly long? _rateId;
        private readonly long? _roomTypeId, _roomId;
        private readonly long? _discountId;
        /// <summary>
        /// Package entries are reduced to (PackageId, DayNo, Count) tuples, skipping deleted ones.
        /// Tuples compare by value, so the set comparison ignores order and collapses exact
        /// duplicates.
        /// </summary>
        private readonly HashSet<Tuple<long, int?, int?>> _packages;
        private readonly Fraction _paymentsShareCoefficient;
        private readonly long? _manualChangeReasonId;
        private readonly string _stayChargeUnit;

        public TimelineStayData(ReservationTimeline timeline)
        {
            _dateRange = timeline.DateRange.Clone();
            _date = timeline.Date;
            _stayDateRangeType = timeline.StayType;
            _layout = timeline.Layout.Clone();
            _rateId = timeline.RateId;
            _discountId = timeline.DiscountId;
            _paymentsShareCoefficient = timeline.PaymentShareFraction;
            _manualChangeReasonId = timeline.RateChangeReasonId;
            _sharedTimelineId = timeline.SharedTimelineId;
            _packages = timeline.Packages == null
                ? new HashSet<Tuple<long, int?, int?>>()
                : new HashSet<Tuple<long, int?, int?>>(
                    timeline.Packages.Where(x => !x.IsDeleted).Select(p => new Tuple<long, int?, int?>(p.PackageId, p.DayNo, p.Count)));
            // Room type and room come only from the shared timeline. Without one, both stay null
            // and compare equal to another capture that also lacks them.
            if (timeline.SharedTimeline !=null)
            {
                _roomTypeId = timeline.SharedTimeline.RoomTypeId;
                _roomId = timeline.SharedTimeline.RoomId;
            }

            _stayChargeUnit = timeline.Reservation?.StayChargeUnit;
        }

        /// <summary>
        /// Определяет, что при данном изменении нет необходимости в пересчёте стоимости.
        /// </summary>
        public bool StayPriceParametersUnchanged(TimelineStayData other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            // Requires the exact same runtime type, so an instance of a derived type never matches
            // a base-type instance.
            if (other.GetType() != GetType())
                return false;
            return StayPriceParametersEquals(other);
        }

        /// <summary>
        /// Определяет, что между текущими и переданными данными нет расхождений, включая номер.
        /// </summary>
        public bool AllParametersUnchanged(TimelineStayData other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            if (other.GetType() != GetType())
                return false;
            return StayPriceParametersEquals(other) && _roomId == other._roomId;
        }

        /// <summary>
        /// The date check depends on this capture's own unit. When both captures are Simple stays
        /// and the unit is not Hour, only the single date is compared, so moving times within the
        /// same day is not treated as a change. Otherwise, including hourly units or differing stay
        /// types, the whole date range must match. Room id is not part of this comparison.
        /// </summary>
        private bool StayPriceParametersEquals(TimelineStayData other) =>
            (_stayDateRangeType == other._stayDateRangeType && _stayDateRangeType == StayDateRangeType.Simple && _stayChargeUnit != (string)(EntityEnum<StayChargeUnit>)StayChargeUnit.Hour
                ? _date == other._date
                : Equals(_dateRange, other._dateRange))
            && Equals(_layout, other._layout)
            && _rateId == other._rateId
            && _sharedTimelineId == other._sharedTimelineId
            && _roomTypeId == other._roomTypeId
            && _discountId == other._discountId
            && Equals(_paymentsShareCoefficient, other._paymentsShareCoefficient)
            && _manualChangeReasonId == other._manualChangeReasonId
            && _packages.SetEquals(other._packages);

        /// <summary>
        /// Combines the fields with the multiply-by-397-then-XOR pattern, with null references
        /// contributing 0. The room id and the single date are not included.
        /// </summary>
        public override int GetHashCode() =>
            (((((((((((((_layout?.GetHashCode() ?? 0) *
                     397) ^ (_dateRange?.GetHashCode() ?? 0)) *
                   397) ^ _rateId.GetHashCode()) *
                 397) ^ _sharedTimelineId.GetHashCode()) *
               397) ^ _roomTypeId.GetHashCode()) *
             397) ^ _discountId.GetHashCode()) *
           397 ^ (_manualChangeReasonId?.GetHashCode() ?? 0)) *
           397 ^ (_packages?.GetHashCode() ?? 0)) *
           397 ^ (_paymentsShareCoefficient?.GetHashCode() ?? 0);
    }
}
