// Stand-in for the Quirco MVVM framework: an entry that can be switched off.
namespace Quirco.Common.Mvvm.ViewModels
{
    public interface IIsActiveAware
    {
    }
}
