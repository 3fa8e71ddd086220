namespace Torvitro.HMS.Desktop.BookingScheduler
{
    /// <summary>
    /// The badges shown in the header of one day of the timeline.
    /// </summary>
    public interface IIndicatorsList
    {
    }
}
