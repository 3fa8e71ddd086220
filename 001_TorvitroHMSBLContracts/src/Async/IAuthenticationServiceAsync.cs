/*
 * Adds a Task-returning login call to the authentication contract: LoginAsync is sent under the
 * IAuthenticationService Login action, and awaiting it yields the TorvitroPrincipal carried by the
 * reply.
 */
using System.Security.Policy;
using System.ServiceModel;
using System.Threading.Tasks;
using Torvitro.HMS.BL.Contracts.Security;


namespace Torvitro.HMS.BL.Contracts.Async
{
    [ServiceContract]
    public interface IAuthenticationServiceAsync : IAuthenticationService
    {
        [OperationContract(Action = "http://hotel-services.example/IAuthenticationService/Login", ReplyAction = "http://hotel-services.example/IAuthenticationService/LoginResponse")]
        Task<TorvitroPrincipal> LoginAsync();
        
    }
}
