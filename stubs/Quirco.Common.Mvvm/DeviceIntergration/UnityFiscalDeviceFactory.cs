// Stand-in for the Quirco device integration library: fiscal drivers are the named
// IFiscalDeviceInterface registrations of the container, configured on creation.
using Quirco.Common.DeviceIntergration.Common;
using Unity;

namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class UnityFiscalDeviceFactory : IFiscalDeviceFactory
    {
        private readonly IUnityContainer _container;

        public UnityFiscalDeviceFactory(IUnityContainer container)
        {
            _container = container;
        }

        public IFiscalDeviceInterface CreateFiscalDevice(string deviceInterfaceName, string configuration)
        {
            if (!_container.IsRegistered<IFiscalDeviceInterface>(deviceInterfaceName))
                return null;
            var device = _container.Resolve<IFiscalDeviceInterface>(deviceInterfaceName);
            (device as ICanInitialize)?.Initialize(configuration);
            return device;
        }
    }
}
