// Stand-in for the Quirco MVVM framework: a view model shown with an icon (a glyph of the icon
// font).
namespace Quirco.Common.Mvvm.ViewModels
{
    public interface IHasIcon
    {
    }
}
