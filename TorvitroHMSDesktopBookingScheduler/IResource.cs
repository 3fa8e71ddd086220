using System;
using System.Collections.ObjectModel;

namespace Torvitro.HMS.Desktop.BookingScheduler
{
    /// <summary>
    /// A row of the timeline. The row decides where a selection of whole cells is drawn, for
    /// example from the check-in time of the first day to the check-out time of the last.
    /// </summary>
    public interface IResource
    {
        ObservableCollection<IAppointment> Appointments { get; }

        DateTime GetSelectionStart(DateTime start, Timescale timescale);

        DateTime GetSelectionEnd(DateTime end, Timescale timescale);
    }
}
