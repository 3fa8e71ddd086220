// Stand-in for the Quirco MVVM framework: view model of a reference-list entry.
using System.Windows.Media;
using Quirco.Common.Entities;

namespace Quirco.Common.Mvvm.ViewModels
{
    public interface IDictionaryViewModel : IHasId
    {
        string Code { get; }

        string Name { get; }

        float SortOrder { get; }

        Color Color { get; }
    }
}
