using Torvitro.HMS.BL.Contracts.Booking.Availability;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability
{
    /// <summary>
    /// Builds the view model of one availability matrix row.
    /// </summary>
    public interface IAvailabilityRowFactory
    {
        AvailabilityRowViewModel BuildRowViewModel(AvailabilityRow row);
    }
}
