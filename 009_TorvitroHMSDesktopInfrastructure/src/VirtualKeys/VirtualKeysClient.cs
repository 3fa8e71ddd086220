/*
 * Client-side proxy for the virtual keys service. Each method obtains a channel through GetChannel
 * and forwards its arguments unchanged, so VirtualKeysDevice can use it as a plain
 * IVirtualKeysService. Connection setup and credentials come from the factory and provider passed
 * to the base constructor.
 */
using JetBrains.Annotations;
using Torvitro.HMS.BL.Clients;
using Torvitro.HMS.BL.Contracts.Infrastructure;
using Quirco.Common.DeviceIntergration.KeyCard;
using Quirco.Common.Infrastructure.ServiceClient;
using SharpWcf;

namespace Torvitro.HMS.Desktop.Infrastructure.VirtualKeys
{
    public class VirtualKeysClient : BaseServiceClient<IVirtualKeysService>, IVirtualKeysService
    {
        public VirtualKeysClient([NotNull] ClientFactory clientFactory, [NotNull] IUserCredentialsProvider credentialsProvider) : base(clientFactory, credentialsProvider)
        {
        }

        public KeyCardInfo CreateVirtualKey(long propertyId, KeyCardInfo keyCard)
        {
            return this.GetChannel().CreateVirtualKey(propertyId, keyCard);
        }

        public KeyCardInfo FindVirtualKey(long propertyId, KeyCardInfo keyCardInfo)
        {
            return this.GetChannel().FindVirtualKey(propertyId, keyCardInfo);
        }

        public void RecordKeyCardId(long propertyId, KeyCardInfo keyCard)
        {
            this.GetChannel().RecordKeyCardId(propertyId, keyCard);
        }
    }
}
