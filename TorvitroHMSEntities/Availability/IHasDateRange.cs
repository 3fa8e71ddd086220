using Torvitro.HMS.Entities.Shared;

namespace Torvitro.HMS.Entities.Availability
{
    /// <summary>An availability item that belongs to a period.</summary>
    public interface IHasDateRange
    {
        DateRange DateRange { get; }
    }
}
