namespace Torvitro.HMS.Desktop.Common.Booking.KeyCards
{
    /// <summary>
    /// Стадия операции с ключ-картой
    /// </summary>
    public enum KeyCardOperationState
    {
        None,
        WaitCard,
        Writing,
        Success,
        Error
    }
}
