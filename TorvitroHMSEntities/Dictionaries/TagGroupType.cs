namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Objects a tag group is used for.
    /// </summary>
    public enum TagGroupType
    {
        Common,
        Rooms,
        RoomTypeTag,
        ExternalBookingChannels
    }
}
