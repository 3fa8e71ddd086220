/*
 * Wraps a reservation DTO that belongs to a quota item and links the two: setting QuotaItem writes
 * the item's id into the reservation's shared booking, and the constructor does this immediately.
 */
using Torvitro.HMS.BL.Contracts.Booking;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;

namespace Torvitro.HMS.Desktop.Common.Booking.Quotas.Bookings
{
  public class QuotaItemReservationViewModel : ReservationDtoViewModel
  {
    private QuotaItemViewModel _quotaItem;
    private int? _totalManNights;

    public QuotaItemReservationViewModel(QuotaItemViewModel quotaItem,
      ReservationDto reservationDto, ViewModelContext context) : base(reservationDto, context)
    {
      QuotaItem = quotaItem;
    }

    public QuotaItemViewModel QuotaItem
    {
      get
      {
        return _quotaItem;
      }
      set
      {
        if (!Equals(_quotaItem, value))
        {
          _quotaItem = value;

          // Clearing the item, or setting an item that has no model, writes null.
          Model.SharedBooking.QuotaItemId = _quotaItem?.Model?.Id;
        }
      }
    }

    /// <summary>
    /// Returns 0 when no quota item is set.
    /// </summary>
    public long QuotaItemId => QuotaItem?.Model.Id ?? 0;

    public int StayDuration => Model.StayDuration;

    public virtual int TotalManNights
    {
      get
      {
        // Computed once as layout total times stay duration (for example, 2 × 3 nights = 6) and
        // cached, so later changes to either value are not reflected.
        if (!_totalManNights.HasValue)
        {
          _totalManNights = Layout.Total*StayDuration;
        }

        return _totalManNights.GetValueOrDefault();
      }
    }
  }
}
