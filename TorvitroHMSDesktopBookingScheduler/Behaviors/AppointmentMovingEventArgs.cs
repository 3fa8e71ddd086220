using System;

namespace Torvitro.HMS.Desktop.BookingScheduler.Behaviors
{
    /// <summary>
    /// Raised when the user starts dragging an appointment. The drag goes on only if a handler
    /// sets a TargetAppointment (the bar that is moved) and a MoveMode other than None.
    /// </summary>
    public class AppointmentMovingEventArgs : EventArgs
    {
        public AppointmentMovingEventArgs(IAppointment sourceAppointment, IResource sourceResource)
        {
            SourceAppointment = sourceAppointment;
            SourceResource = sourceResource;
        }

        public IAppointment SourceAppointment { get; }

        public IResource SourceResource { get; }

        public IAppointment TargetAppointment { get; set; }

        public AppointmentMoveMode MoveMode { get; set; }
    }
}
