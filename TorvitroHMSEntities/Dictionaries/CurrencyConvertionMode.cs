namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Date whose exchange rate converts prices of a reservation.
    /// </summary>
    public enum CurrencyConvertionMode
    {
        CreationDateCurrency,
        ArrivalDateCurrency
    }
}
