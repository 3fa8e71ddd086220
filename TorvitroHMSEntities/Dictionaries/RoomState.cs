namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// State of a room as shown on room grids.
    /// </summary>
    public enum RoomState
    {
        Unknown,
        Free,
        Vacant,
        VacantOrDiscrepant,
        Occupied,
        Dirty,
        ReadyToSell,
        BlockedForSale,
        Repair,
        Hold,
        HoldRoom,
        Unavailable
    }
}
