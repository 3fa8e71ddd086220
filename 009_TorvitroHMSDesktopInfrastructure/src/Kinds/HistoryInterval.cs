namespace Torvitro.HMS.Desktop.Infrastructure.Kinds
{
    /// <summary>
    /// За какой период показывать историю изменений
    /// </summary>
    public enum HistoryInterval
    {
        Last7Days,
        Last30Days,
        LastYear,
        All
    }
}
