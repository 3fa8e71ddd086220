// Stand-in for the Quirco MVVM framework: an entry shown in its own colour.
using System.Windows.Media;

namespace Quirco.Common.Mvvm.ViewModels
{
    public interface IHasColor
    {
        Color Color { get; set; }
    }
}
