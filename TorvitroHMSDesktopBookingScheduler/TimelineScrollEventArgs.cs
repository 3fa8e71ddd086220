using System;

namespace Torvitro.HMS.Desktop.BookingScheduler
{
    /// <summary>
    /// Raised when the timeline was scrolled to other dates; StartDate and EndDate of the view
    /// already give the new range.
    /// </summary>
    public class TimelineScrollEventArgs : EventArgs
    {
    }
}
