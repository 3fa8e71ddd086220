using System;

namespace Torvitro.HMS.Desktop.BookingScheduler.Behaviors
{
    /// <summary>
    /// Raised when a dragged appointment is dropped: TargetAppointmentBegin is the new start of the
    /// moved bar, TargetResource the row it was dropped on.
    /// </summary>
    public class AppointmentMovedEventArgs : EventArgs
    {
        public AppointmentMovedEventArgs(IAppointment sourceAppointment, IResource sourceResource, IAppointment targetAppointment, IResource targetResource, DateTime targetAppointmentBegin)
        {
            SourceAppointment = sourceAppointment;
            SourceResource = sourceResource;
            TargetAppointment = targetAppointment;
            TargetResource = targetResource;
            TargetAppointmentBegin = targetAppointmentBegin;
        }

        public IAppointment SourceAppointment { get; }

        public IResource SourceResource { get; }

        public IAppointment TargetAppointment { get; }

        public IResource TargetResource { get; }

        public DateTime TargetAppointmentBegin { get; }
    }
}
