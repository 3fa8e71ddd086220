namespace Torvitro.HMS.Desktop.Infrastructure.Converters
{
    /// <summary>
    /// Даты, отсчитываемые от текущей даты отеля
    /// </summary>
    public enum PropertyDateName
    {
        Today,
        Tomorrow,
        Yesterday,
        ThisWeekStart,
        ThisWeekEnd,
        OneWeekAgo,
        CurrentWeek,
        MonthStart,
        MonthEnd,
        PreviousMonthStart,
        PreviousMonthEnd
    }
}
