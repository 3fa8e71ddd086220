// Stand-in for the Quirco service client framework: settings read from the client configuration
// ("AuthenticationMode", UserNamePassword when absent).
using System;
using Quirco.Common.Infrastructure.ServiceClient;

namespace Quirco.Common.Infrastructure.Configuration
{
    public class DefaultConfigurationProvider : IConfigurationProvider
    {
        public DefaultConfigurationProvider()
        {
            AuthenticationMode = Enum.TryParse(ConfigurationManager.Get<string>("AuthenticationMode", null), true, out ClientAuthenticationMode mode)
                ? mode
                : ClientAuthenticationMode.UserNamePassword;
        }

        public ClientAuthenticationMode AuthenticationMode { get; set; }
    }
}
