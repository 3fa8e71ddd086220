// Stand-in for the Quirco MVVM framework: marks a view model that offers a hot key (its HotKey,
// HotKeyModifierKeys, HotKeyAction, HotKeyDescription, HotKeyPosition and IsGlobalHotKey).
namespace Quirco.Common.Infrastructure.HotKeys
{
    public interface IHasHotKey
    {
    }
}
