// Stand-in for the Quirco framework (Quirco.Common): entities that are flagged deleted rather than removed.
namespace Quirco.Common.EF
{
    public interface IHasDeletedFlag
    {
        bool IsDeleted { get; set; }
    }
}
