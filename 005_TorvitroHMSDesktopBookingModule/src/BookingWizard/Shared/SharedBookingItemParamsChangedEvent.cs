using Torvitro.HMS.Entities.Shared;
using Prism.Events;

namespace Torvitro.HMS.Desktop.BookingModule.BookingWizard.Shared
{
    /// <summary>
    /// Published when a guest of a shared booking gets other dates, rate, packages, discount or
    /// guest class; carries the guest's layout.
    /// </summary>
    public class SharedBookingItemParamsChangedEvent : PubSubEvent<GuestsLayout>
    {
    }
}
