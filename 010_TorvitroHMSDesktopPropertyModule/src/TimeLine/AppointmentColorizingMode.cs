namespace Torvitro.HMS.Desktop.PropertyModule.TimeLine
{
    /// <summary>
    /// What the colour of a booking on the room timeline shows.
    /// </summary>
    public enum AppointmentColorizingMode
    {
        Status,
        Rate,
        Gender,
        TagGroup
    }
}
