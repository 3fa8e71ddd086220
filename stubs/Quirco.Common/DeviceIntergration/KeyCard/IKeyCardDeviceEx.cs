// Stand-in for the Quirco device integration library: a key card encoder that can also cancel
// cards.
namespace Quirco.Common.DeviceIntergration.KeyCard
{
    public interface IKeyCardDeviceEx : IKeyCardDevice
    {
        void CancelCard(KeyCardCancelRequest cardInfo);
    }
}
