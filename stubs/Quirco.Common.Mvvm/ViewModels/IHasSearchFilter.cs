// Stand-in for the Quirco MVVM framework: a list with a search filter.
namespace Quirco.Common.Mvvm.ViewModels
{
    public interface IHasSearchFilter
    {
        ISearchFilterViewModel Filter { get; }
    }
}
