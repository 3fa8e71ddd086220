// Stand-in for the Quirco framework (Quirco.Common).
namespace Quirco.Common.Entities
{
    public interface IHasId
    {
        long Id { get; }
    }
}
