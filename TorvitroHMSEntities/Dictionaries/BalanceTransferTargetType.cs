namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Kind of account a balance transfer payment moves the balance to.
    /// </summary>
    public enum BalanceTransferTargetType
    {
        GuestProfile,
        CompanyProfile
    }
}
