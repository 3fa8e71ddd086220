namespace Torvitro.HMS.Entities.Dictionaries
{
    /// <summary>
    /// Date the deposit term of a guarantee is counted from.
    /// </summary>
    public enum GuaranteeDateOriginPoint
    {
        ArrivalDate,
        Today,
        CreationDate
    }
}
