namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// How stays charged by month are posted.
    /// </summary>
    public enum MonthlyPostingMode
    {
        Daily,
        Monthly
    }
}
