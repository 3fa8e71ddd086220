// Stand-in for the Quirco common library: where a hot key is listed for the user.
namespace Quirco.Common.Infrastructure.HotKeys
{
    public enum HotKeyPositionEnum
    {
        HotKeysBar,
        Self,
        BookingFolio
    }
}
