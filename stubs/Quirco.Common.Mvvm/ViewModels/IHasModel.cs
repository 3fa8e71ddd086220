// Stand-in for the Quirco MVVM framework: a view model exposing its model.
namespace Quirco.Common.Mvvm.ViewModels
{
    public interface IHasModel<out T>
    {
        T Model { get; }
    }
}
