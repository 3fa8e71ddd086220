// Stand-in for the Quirco framework (Quirco.Common): marker for every persistable entity.
namespace Quirco.Common.EF
{
    public interface IEntity
    {
    }
}
