namespace Torvitro.HMS.Desktop.BookingScheduler
{
    /// <summary>
    /// The length of one timeline cell.
    /// </summary>
    public enum Timescale
    {
        Days,
        Hours,
        /// <summary>The hour scale named by its step: one hour a cell.</summary>
        Hour1 = Hours
    }
}
