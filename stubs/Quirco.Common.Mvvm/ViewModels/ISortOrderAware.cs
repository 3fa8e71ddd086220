// Stand-in for the Quirco MVVM framework: something ordered by a sort order value.
namespace Quirco.Common.Mvvm.ViewModels
{
    public interface ISortOrderAware
    {
        float SortOrder { get; set; }
    }
}
