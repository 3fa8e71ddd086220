// Stand-in for the Quirco device integration library: a door lock key card encoder.
namespace Quirco.Common.DeviceIntergration.KeyCard
{
    public interface IKeyCardDevice : IQuircoDevice
    {
        KeyCardReadInfo ReadCard();

        void WriteCard(KeyCardInfo cardInfo, string userName, CardCreationMode mode);
    }
}
