namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Which date a transaction posted ahead of time gets: the hotel's current date or the date it
    /// is planned for.
    /// </summary>
    public enum FolioPostBeforehandMode
    {
        TransactionDateToCurrentHotelDate,
        TransactionDateToFuturePlannedNumber
    }
}
