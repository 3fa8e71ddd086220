namespace Torvitro.HMS.Desktop.Common.Booking.KeyCards
{
    /// <summary>
    /// Сколько ключей выпускать на бронь: один или по числу гостей
    /// </summary>
    public enum IssueMode
    {
        One,
        NumberOfGuests
    }
}
