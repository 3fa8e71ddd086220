namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// How the price of a package item is charged.
    /// </summary>
    public enum PackageItemChargeType
    {
        All,
        Fixed,
        GUEST,
        SINGLE_CHARGE,
        PACKAGE_AND_DAY_REVENUE_CENTER,
        IncludedInPrice,
        IncludedInBasePrice
    }
}
