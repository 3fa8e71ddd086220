// Stand-in for the Quirco MVVM framework: the filter of a searchable list.
namespace Quirco.Common.Mvvm.ViewModels
{
    public interface ISearchFilterViewModel
    {
        void ResetFilter();
    }
}
