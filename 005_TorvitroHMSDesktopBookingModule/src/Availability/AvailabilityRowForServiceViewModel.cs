/*
 * Adapts an availability row to the services grid. It passes the row, dictionaries, date ranges,
 * selected range and required resource count to the base row unchanged. It adds one lookup that
 * reads the row's resource id as a service item id.
 */
using Torvitro.HMS.BL.Contracts.Booking.Availability;
using Torvitro.HMS.Desktop.Common.Booking.Availability;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.BookingModule.Availability
{
    /// <summary>
    /// Row of the services availability grid: one countable service.
    /// </summary>
    public class AvailabilityRowForServiceViewModel : AvailabilityRowViewModel
    {
        public AvailabilityRowForServiceViewModel(AvailabilityRow model, DictionaryRegistry dictionaries, DateRange[] dateRanges, DateRange selectedDateRange, int requiredResourcesCount)
            : base(model, dictionaries, dateRanges, selectedDateRange, requiredResourcesCount)
        {
        }

        /// <summary>
        /// The lookup runs on every read and caches nothing.
        /// </summary>
        public ServiceItemViewModel ServiceItem => Dictionaries.ServiceItem.Get(ResourceId);
    }
}
