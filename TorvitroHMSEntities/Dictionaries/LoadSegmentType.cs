namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// How a load segment is matched against the occupancy.
    /// </summary>
    public enum LoadSegmentType
    {
        Percent,
        Range
    }
}
