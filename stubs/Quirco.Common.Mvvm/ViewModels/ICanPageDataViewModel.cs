// Stand-in for the Quirco MVVM framework: a list loaded page by page, for a pager bound to it.
namespace Quirco.Common.Mvvm.ViewModels
{
    public interface ICanPageDataViewModel
    {
    }
}
