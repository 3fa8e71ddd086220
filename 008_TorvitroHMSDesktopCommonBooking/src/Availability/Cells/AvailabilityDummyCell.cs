namespace Torvitro.HMS.Desktop.Common.Booking.Availability.Cells
{
    /// <summary>
    /// Empty cell that only keeps its resource id.
    /// </summary>
    public class AvailabilityDummyCell : AvailabilityCell
    {
        public AvailabilityDummyCell(long resourceId)
            : base(resourceId)
        {
        }
    }
}
