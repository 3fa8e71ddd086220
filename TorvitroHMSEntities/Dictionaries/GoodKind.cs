namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Subject of calculation in fiscal receipts.
    /// </summary>
    public enum GoodKind
    {
        Goods,
        Excise,
        Job,
        Service,
        PaymentMethod
    }
}
