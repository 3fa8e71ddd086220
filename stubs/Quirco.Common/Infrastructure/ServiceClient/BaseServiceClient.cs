// Stand-in for the Quirco service client framework: base of service proxies; each call opens a
// channel of the contract with the current credentials.
using System.ServiceModel;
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
            ChannelFactory<T> factory = _clientFactory.CreateChannelFactory<T>();
            var credentials = _credentialsProvider.GetCredentials();
            if (credentials != null)
            {
                factory.Credentials.UserName.UserName = credentials.Login;
                factory.Credentials.UserName.Password = credentials.Password;
            }
            return factory.CreateChannel();
        }
    }
}
