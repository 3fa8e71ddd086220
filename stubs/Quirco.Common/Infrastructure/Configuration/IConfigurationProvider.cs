// Stand-in for the Quirco service client framework: client connection settings.
using Quirco.Common.Infrastructure.ServiceClient;

namespace Quirco.Common.Infrastructure.Configuration
{
    public interface IConfigurationProvider
    {
        ClientAuthenticationMode AuthenticationMode { get; set; }
    }
}
