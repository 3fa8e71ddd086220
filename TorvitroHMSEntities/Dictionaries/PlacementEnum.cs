namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Where a guest of a rate price line sleeps; an extra bed is the additional placement.
    /// </summary>
    public enum PlacementEnum
    {
        MainPlacement,
        AdditionalPlacement,
        NoPlacement,
        Extra = AdditionalPlacement
    }
}
