namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// What the spent amount of a consumable is multiplied by.
    /// </summary>
    public enum ConsumableMultiplier
    {
        None,
        Guest,
        Bed,
        Area
    }
}
