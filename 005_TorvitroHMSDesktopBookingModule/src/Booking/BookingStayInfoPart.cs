namespace Torvitro.HMS.Desktop.BookingModule.Booking
{
    /// <summary>
    /// The part of a reservation's stay an edit starts from.
    /// </summary>
    public enum BookingStayInfoPart
    {
        /// <summary>The stay periods (dates, room, rate, layout).</summary>
        Stay
    }
}
