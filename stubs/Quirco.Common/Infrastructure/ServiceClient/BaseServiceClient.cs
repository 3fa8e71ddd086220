// Stand-in for the Quirco service client framework: base of service proxies; each call opens a
// channel of the contract with the current credentials: the user name and password when the
// provider gives them, the Windows identity of the process otherwise.
using System.Net;
using SharpWcf;

namespace Quirco.Common.Infrastructure.ServiceClient
{
    public abstract class BaseServiceClient<T>
    {
        private readonly ClientFactory _clientFactory;
        private readonly IUserCredentialsProvider _credentialsProvider;

        protected BaseServiceClient(ClientFactory clientFactory, IUserCredentialsProvider credentialsProvider)
        {
            _clientFactory = clientFactory;
            _credentialsProvider = credentialsProvider;
        }

        protected T GetChannel()
        {
            var credentials = _credentialsProvider.GetCredentials();
            var userName = credentials == null ? null : new NetworkCredential(credentials.Login, credentials.Password);
            return _clientFactory.CreateChannelFactory<T>(userName).CreateChannel();
        }
    }
}
