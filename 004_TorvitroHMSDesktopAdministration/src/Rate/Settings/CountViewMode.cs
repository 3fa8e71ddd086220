namespace Torvitro.HMS.Desktop.AdministrationModule.Rate.Settings
{
    /// <summary>
    /// How many days the daily rate grid shows from the current date on.
    /// </summary>
    public enum CountViewMode
    {
        Week,
        TwoWeek,
        Month,
        All
    }
}
