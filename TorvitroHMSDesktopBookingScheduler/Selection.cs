using System;

namespace Torvitro.HMS.Desktop.BookingScheduler
{
    /// <summary>
    /// Cells selected in one row: from the start of the first cell to the end of the last.
    /// </summary>
    public struct Selection
    {
        public Selection(DateTime startDate, DateTime endDate, IResource resource)
        {
            StartDate = startDate;
            EndDate = endDate;
            Resource = resource;
        }

        public DateTime StartDate { get; }

        public DateTime EndDate { get; }

        public IResource Resource { get; }
    }
}
