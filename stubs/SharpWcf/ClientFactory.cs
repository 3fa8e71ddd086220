// Stand-in for the SharpWcf ClientFactory: creates WCF channel factories and channels for service
// contracts from the clients configuration: the endpoint is the address of the entry that lists
// the contract's service, the binding follows its scheme (NetTcpBinding, BasicHttpBinding) with
// message and reader quotas raised to their maximum. Given a user name, the calls carry it and its
// password (net.tcp: in the message over TLS, so the server needs a certificate; http: Basic); without
// one, the Windows identity of the process (transport Windows security).
using System;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Xml;
using SharpWcf.Configuration;

namespace SharpWcf
{
    public class ClientFactory
    {
        public ClientFactory(ClientsConfiguration configuration)
        {
            Configuration = configuration;
        }

        public ClientsConfiguration Configuration { get; }

        public ChannelFactory<T> CreateChannelFactory<T>(NetworkCredential userName = null)
        {
            var client = GetClientConfiguration(typeof(T));
            return WithCredentials(new ChannelFactory<T>(CreateBinding(client, userName != null), new EndpointAddress(client.Address)), userName);
        }

        public DuplexChannelFactory<T> CreateDuplexChannelFactory<T>(object callbackInstance, NetworkCredential userName = null)
        {
            var client = GetClientConfiguration(typeof(T));
            return WithCredentials(new DuplexChannelFactory<T>(new InstanceContext(callbackInstance), CreateBinding(client, userName != null), new EndpointAddress(client.Address)), userName);
        }

        private static TFactory WithCredentials<TFactory>(TFactory factory, NetworkCredential userName) where TFactory : ChannelFactory
        {
            if (userName != null)
            {
                factory.Credentials.UserName.UserName = userName.UserName;
                factory.Credentials.UserName.Password = userName.Password;
            }
            return factory;
        }

        public ClientConfiguration GetClientConfiguration(Type contractType)
        {
            var client = Configuration.Clients.FirstOrDefault(c => c.Types != null && c.Types.Any(t => Lists(t, contractType)));
            if (client == null)
                throw new InvalidOperationException($"No client configuration lists the service {contractType.FullName}.");
            return client;
        }

        private static bool Lists(string name, Type contractType)
        {
            return name == contractType.FullName || name == contractType.Name || name == ServiceName(contractType);
        }

        private static string ServiceName(Type contractType)
        {
            var name = contractType.Name;
            if (name.Length > 1 && name[0] == 'I' && char.IsUpper(name[1]))
                name = name.Substring(1);
            return name.EndsWith("Async") ? name.Substring(0, name.Length - "Async".Length) : name;
        }

        private static Binding CreateBinding(ClientConfiguration client, bool userName)
        {
            var scheme = new Uri(client.Address).Scheme;
            if (scheme == "net.tcp")
            {
                var tcp = new NetTcpBinding(client.Security ?? (userName ? SecurityMode.TransportWithMessageCredential : SecurityMode.Transport))
                {
                    MaxReceivedMessageSize = int.MaxValue,
                    MaxBufferSize = int.MaxValue
                };
                tcp.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
                if (userName)
                    tcp.Security.Message.ClientCredentialType = MessageCredentialType.UserName;
                return tcp;
            }
            if (scheme == Uri.UriSchemeHttp || scheme == Uri.UriSchemeHttps)
            {
                var defaultMode = scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.TransportCredentialOnly;
                var http = new BasicHttpBinding(client.Security.HasValue ? Enum.Parse<BasicHttpSecurityMode>(client.Security.Value.ToString()) : defaultMode)
                {
                    MaxReceivedMessageSize = int.MaxValue,
                    MaxBufferSize = int.MaxValue
                };
                http.ReaderQuotas = XmlDictionaryReaderQuotas.Max;
                http.Security.Transport.ClientCredentialType = userName ? HttpClientCredentialType.Basic : HttpClientCredentialType.Windows;
                return http;
            }
            throw new NotSupportedException($"The address scheme {scheme} is not supported: {client.Address}");
        }
    }
}
