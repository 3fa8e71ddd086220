namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// When a service item is charged.
    /// </summary>
    public enum ServiceItemApplicationType
    {
        Once,
        Daily,
        ServiceItem
    }
}
