// Stand-in for the Quirco MVVM framework: a list whose elements are processed one by one rather
// than as a whole list.
namespace Quirco.Common.Mvvm.Commands
{
    public interface IProcessListPerElement
    {
    }
}
