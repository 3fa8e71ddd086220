namespace Torvitro.HMS.Desktop.BookingScheduler
{
    /// <summary>
    /// How much time the timeline shows at once.
    /// </summary>
    public enum TimelineViewDefinition
    {
        Day,
        Hours48,
        Week,
        Month
    }
}
