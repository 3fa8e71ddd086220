namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Unit of a discount amount.
    /// </summary>
    public enum DiscountUnit
    {
        Percent,
        BhtUsd,
        Percents = Percent,
        Currency = BhtUsd
    }
}
