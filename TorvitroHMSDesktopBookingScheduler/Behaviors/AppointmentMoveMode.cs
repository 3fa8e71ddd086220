namespace Torvitro.HMS.Desktop.BookingScheduler.Behaviors
{
    /// <summary>
    /// What dragging an appointment may change. None keeps it in place.
    /// </summary>
    public enum AppointmentMoveMode
    {
        None,
        /// <summary>The start moves, the length stays; the row may change.</summary>
        ChangeStartDate
    }
}
