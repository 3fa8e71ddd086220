namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Who pays a standard folio pocket.
    /// </summary>
    public enum StandardFolioPocketPayer
    {
        None,
        Guest,
        Company,
        CompanyPayment,
        Group,
        Travel,
        Deposit,
        CompanyPayer = CompanyPayment,
        PayingCompany = CompanyPayment
    }
}
