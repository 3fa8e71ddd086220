namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Place of a room type in composite rooms.
    /// </summary>
    public enum RoomTypeStructure
    {
        Room,
        Composite,
        Component,
        Child,
        Inclusive,
        RoomType
    }
}
