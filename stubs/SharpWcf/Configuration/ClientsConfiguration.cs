// Stand-in for the SharpWcf client configuration: the service endpoints a client may call, as
// read from the application's configuration (it binds from a configuration section).
using System.Collections.Generic;

namespace SharpWcf.Configuration
{
    public class ClientsConfiguration
    {
        public List<ClientConfiguration> Clients { get; set; } = new List<ClientConfiguration>();
    }
}
