/*
 * Prism pub-sub events that carry a changed quota item or a quota view model.
 */
using Torvitro.HMS.Entities;
using Prism.Events;

namespace Torvitro.HMS.Desktop.Common.Booking.Quotas.Events
{
  public class QuotaItemChangedEvent : PubSubEvent<QuotaItem>
  {
  }

  public class BookingContractReboundEvent : PubSubEvent<QuotaViewModel>
  {
  }

  public class SelectedBookingChanged : PubSubEvent<QuotaViewModel>
  {
  }
}
