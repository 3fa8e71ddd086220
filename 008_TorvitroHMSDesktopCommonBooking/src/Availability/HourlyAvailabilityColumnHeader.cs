using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Desktop.Common.Booking.Availability
{
    /// <summary>
    /// Header of an hourly column: the time only, with the date added on the first column and
    /// at the start of each day when showDate is set.
    /// </summary>
    public class HourlyAvailabilityColumnHeader : AvailabilityColumnHeader
    {
        private readonly int _index;
        private readonly bool _showDate;

        public HourlyAvailabilityColumnHeader(int index, DateRange dateRange, bool showDate)
            : base(dateRange)
        {
            _index = index;
            _showDate = showDate;
        }

        public override int Width => 40;

        public override string DateStr
        {
            get
            {
                var from = DateRange.DateTimeFrom;
                if (_showDate && (_index == 0 || from.TimeOfDay.Ticks == 0))
                    return from.ToString("dd MMM\nHH:mm");
                return from.ToString("HH:mm");
            }
        }
    }
}
