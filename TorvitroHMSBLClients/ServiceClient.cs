using System.Reflection;
using System.Runtime.ExceptionServices;
using Quirco.Common.Infrastructure.ServiceClient;
using SharpWcf;

namespace Torvitro.HMS.BL.Clients
{
    /// <summary>
    /// Client of a service contract: Create gives an object implementing the contract whose every
    /// call asks for a channel with the current credentials and forwards the call to the server
    /// unchanged.
    /// </summary>
    public class ServiceClient<T> : BaseServiceClient<T> where T : class
    {
        public ServiceClient(ClientFactory clientFactory, IUserCredentialsProvider credentialsProvider) : base(clientFactory, credentialsProvider)
        {
        }

        public static T Create(ClientFactory clientFactory, IUserCredentialsProvider credentialsProvider)
        {
            T contract = DispatchProxy.Create<T, ContractProxy>();
            ((ContractProxy)(object)contract).Client = new ServiceClient<T>(clientFactory, credentialsProvider);
            return contract;
        }

        public class ContractProxy : DispatchProxy
        {
            internal ServiceClient<T> Client;

            protected override object Invoke(MethodInfo targetMethod, object[] args)
            {
                try
                {
                    return targetMethod.Invoke(Client.GetChannel(), args);
                }
                catch (TargetInvocationException e)
                {
                    // The server's fault reaches the caller as it was thrown by the channel.
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                    throw;
                }
            }
        }
    }
}
