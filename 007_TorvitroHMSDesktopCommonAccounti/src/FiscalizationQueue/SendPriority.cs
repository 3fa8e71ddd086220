namespace Torvitro.HMS.Desktop.Common.Accounting.FiscalizationQueue
{
    /// <summary>
    /// Which contact an electronic receipt is sent to first when the guest has both.
    /// </summary>
    public enum SendPriority
    {
        Email,
        Phone
    }
}
