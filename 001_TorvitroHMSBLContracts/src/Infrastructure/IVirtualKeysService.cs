/*
 * WCF contract for virtual key cards, covering create, find and record of a card id. Each call is
 * scoped to a property id and passes a KeyCardInfo.
 */
using System.ServiceModel;
using Quirco.Common.DeviceIntergration.KeyCard;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts.Infrastructure
{
    [ServiceContract]
    public interface IVirtualKeysService
    {
        [OperationContract]
        KeyCardInfo CreateVirtualKey(long propertyId, KeyCardInfo keyCard);

        [OperationContract]
        KeyCardInfo FindVirtualKey(long propertyId, KeyCardInfo keyCardInfo);

        [OperationContract]
        void RecordKeyCardId(long propertyId, KeyCardInfo keyCard);
    }
}
