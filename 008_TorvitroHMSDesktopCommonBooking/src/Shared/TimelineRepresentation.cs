/*
 * Adapts a stay date range and a charge unit to IStayDateRangeInfo, exposing the range's bounds,
 * the unit's effective date, and an early check-in/late check-out flag.
 */
using System;
using Torvitro.HMS.Desktop.Common.Accounting.Shared;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.Common.Booking.Shared
{
  public class TimelineRepresentation : IStayDateRangeInfo
  {
    private readonly StayDateRange _stayRange;

    private readonly StayChargeUnit _stayUnit;

    public TimelineRepresentation(StayDateRange stayRange,
      StayChargeUnit stayUnit)
    {
      _stayRange = stayRange;
      _stayUnit = stayUnit;
    }

    public DateTime Date => _stayRange.GetEffectiveDate(_stayUnit);

    public DateTime DateFrom => _stayRange.DateTimeFrom;

    public DateTime DateTo => _stayRange.DateTimeTo;

    /// <summary>
    /// True for any range type other than CheckInCheckOut.
    /// </summary>
    public bool EarlyInLateOut => _stayRange.Type != StayDateRangeType.CheckInCheckOut;
  }
}
