namespace Torvitro.HMS.Desktop.Common.Booking.Availability.Filter
{
    /// <summary>
    /// One choice of the availability tag filter; an item without Tag stands for all rows.
    /// </summary>
    public class AvailabilityFilterItem
    {
        public string Title { get; set; }

        public object Tag { get; set; }

        public override string ToString()
        {
            return Title;
        }
    }
}
