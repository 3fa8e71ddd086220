// Stand-in for the Quirco MVVM framework: a list that can save each element on its own.
namespace Quirco.Common.Mvvm.Commands
{
    public interface ISavePerElementAware
    {
        bool IsSavePerElement { get; set; }
    }
}
