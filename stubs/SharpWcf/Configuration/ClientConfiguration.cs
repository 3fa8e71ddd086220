// Stand-in for the SharpWcf client configuration entry: the address at which the listed services
// are reached. A service is listed by its contract's name, full name, or name without the leading
// "I" and the trailing "Async" (IBookingService and IBookingServiceAsync are both "BookingService").
// The binding follows the address scheme (net.tcp, http, https); Security overrides its default
// security mode.
using System.Collections.Generic;
using System.ServiceModel;

namespace SharpWcf.Configuration
{
    public class ClientConfiguration
    {
        public string Address { get; set; }

        public List<string> Types { get; set; }

        public SecurityMode? Security { get; set; }
    }
}
