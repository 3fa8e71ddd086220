using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate.DailyRate
{
    /// <summary>
    /// One layout a rate price applies to; a null GuestClassId makes it a room price rather than a
    /// guest price.
    /// </summary>
    public class LayoutDetail
    {
        /// <summary>
        /// Guest Class, if it is not exists, then the rate applies to the room only
        /// </summary>
        public long? GuestClassId { get; set; }

        /// <summary>
        /// Number of Guests
        /// </summary>
        public int NumberOfGuests { get; set; }

        /// <summary>
        /// Placement
        /// </summary>
        public PlacementEnum Placement { get; set; }
    }
}
