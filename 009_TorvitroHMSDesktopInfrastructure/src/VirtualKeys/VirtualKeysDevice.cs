/*
 * Wraps a key card device so that cards for one configured room number are redirected to rooms
 * supplied by the virtual keys service. Initialization and reading pass straight through to the
 * wrapped device. Writing asks the service to create a virtual key, writes the card with the
 * remapped room, then records the card id. Cancelling first looks up the mapped room, then passes
 * the request on.
 */
using Common.Logging;
using JetBrains.Annotations;
using Quirco.Common.DeviceIntergration.KeyCard;
using Quirco.Common.Infrastructure.Configuration;

namespace Torvitro.HMS.Desktop.Infrastructure.VirtualKeys
{
    public class VirtualKeysDevice : IKeyCardDeviceEx
    {
        protected static readonly ILog Log = LogManager.GetLogger<VirtualKeysDevice>();

        private readonly VirtualKeysClient _client;
        private readonly IKeyCardDeviceEx _keyCardDevice;
        private readonly long _propertyId;
        private readonly string _roomNo;
        public VirtualKeysDevice([NotNull] VirtualKeysClient client, [NotNull] IKeyCardDeviceEx keyCardDevice, long propertyId)
        {
            _client = client;
            _keyCardDevice = keyCardDevice;
            _propertyId = propertyId;
            // The room number is read once, from configuration key VirtualKeys:VirtualRoomNo. Only
            // cards whose room number is exactly equal to it are remapped.
            _roomNo = ConfigurationManager.Get<string>("VirtualKeys:VirtualRoomNo");
        }

        public void Initialize(string configuration)
        {
            _keyCardDevice.Initialize(configuration);
        }

        public KeyCardReadInfo ReadCard()
        {
            return _keyCardDevice.ReadCard();
        }

        public void WriteCard(KeyCardInfo cardInfo, string userName, CardCreationMode mode)
        {
            var isVirtualKey = false;

            if (cardInfo.RoomNo == _roomNo)
            {
                // найти реальный номер комнаты или создать экземпляр номера
                var virtualCardInfo = this._client.CreateVirtualKey(_propertyId, cardInfo);
                Log.Info("VirtualKeys: Room " + cardInfo.RoomNo + " remapped to virtual room '" + virtualCardInfo.RoomNo + "'");
                // This changes the caller's cardInfo object in place, so after the call it carries
                // the remapped room number.
                cardInfo.RoomNo = virtualCardInfo.RoomNo;
                isVirtualKey = true;
            }
            _keyCardDevice.WriteCard(cardInfo, userName, mode);
            // The card id is recorded only after the device write returns. If the write throws,
            // nothing is recorded.
            if(isVirtualKey)
                _client.RecordKeyCardId(_propertyId, cardInfo);
        } 

        public void CancelCard(KeyCardCancelRequest cardInfo)
        {
            // A copy is made so the lookup cannot alter the caller's request. The device then
            // receives a new request built from the copy.
            var cardInfoCopy = new KeyCardInfo()
            {
                RoomNo = cardInfo.RoomNo,
                CardId= cardInfo.CardId
            };

            if (cardInfoCopy.RoomNo == _roomNo)
            {
                // найти реальный номер комнаты
                cardInfoCopy = _client.FindVirtualKey(_propertyId, cardInfoCopy);
                Log.Info("VirtualKeys: Cancelling key: room " + cardInfo.RoomNo + " remapped to virtual room '" + cardInfoCopy.RoomNo + "'");
            }
            _keyCardDevice.CancelCard(new KeyCardCancelRequest() { RoomNo = cardInfoCopy.RoomNo, CardId = cardInfoCopy.CardId});
        }
    }
}
