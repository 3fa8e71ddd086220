// Stand-in for the Quirco device integration library: which card of which room to cancel.
namespace Quirco.Common.DeviceIntergration.KeyCard
{
    public class KeyCardCancelRequest
    {
        public string RoomNo { get; set; }

        public string CardId { get; set; }
    }
}
