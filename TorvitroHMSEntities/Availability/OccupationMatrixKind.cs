namespace Torvitro.HMS.Entities.Availability
{
    /// <summary>
    /// Codes of <see cref="OccupationMatrix.Kind"/>: what an occupation record takes from (or adds
    /// to) the availability of a room type.
    /// </summary>
    public static class OccupationMatrixKind
    {
        public const string Reservation = "RES";
        public const string Block = "BLOCK";
        public const string OutOfOrder = "OOO";
        public const string OutOfInventory = "OOI";
        public const string Overbooking = "OVB";
        public const string TotalAvailable = "TOTAL";
    }
}
