namespace Torvitro.HMS.Entities.Shared
{
    /// <summary>An entity that belongs to one property (hotel).</summary>
    public interface IPropertySpecificEntity
    {
        long PropertyId { get; set; }
    }
}
