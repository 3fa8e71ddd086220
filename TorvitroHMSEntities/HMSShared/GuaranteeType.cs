namespace Torvitro.HMS.Shared
{
    /// <summary>
    /// What secures a reservation of a guarantee kind.
    /// </summary>
    public enum GuaranteeType
    {
        None,
        Deposit,
        CreditCard,
        Company
    }
}
