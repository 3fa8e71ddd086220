// Stand-in for the Quirco framework (Quirco.Common): marks entities whose change state the repositories track.
namespace Quirco.Common.EF
{
    public interface IStatefulEntity
    {
    }
}
