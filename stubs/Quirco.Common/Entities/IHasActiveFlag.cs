// Stand-in for the Quirco common library: something that can be switched off without deleting it.
namespace Quirco.Common.Entities
{
    public interface IHasActiveFlag
    {
        bool IsActive { get; set; }
    }
}
