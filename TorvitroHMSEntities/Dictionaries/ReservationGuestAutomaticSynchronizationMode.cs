namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// How reservation guests are synchronized with guest profiles. Listed by the desktop's
    /// dictionaries; no member is named anywhere in the code.
    /// </summary>
    public enum ReservationGuestAutomaticSynchronizationMode
    {
    }
}
