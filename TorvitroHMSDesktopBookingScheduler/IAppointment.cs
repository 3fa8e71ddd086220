using System;

namespace Torvitro.HMS.Desktop.BookingScheduler
{
    /// <summary>
    /// A bar on the timeline, drawn from Begin to End in the row of its resource.
    /// </summary>
    public interface IAppointment
    {
        DateTime Begin { get; }
        DateTime End { get; }
    }
}
