// Stand-in for the Quirco MVVM framework: a list loaded page by page, for a pager bound to it.
namespace Quirco.Common.Mvvm.ViewModels
{
    public interface ICanPageDataViewModel
    {
        int RowsPerPage { get; }

        int TotalRowCount { get; }

        /// <summary>
        /// Loads the page with the given number (from 0).
        /// </summary>
        void StartDataRequest(int pageNumber);
    }
}
