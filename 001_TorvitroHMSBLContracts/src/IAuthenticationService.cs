/*
 * Defines the service contract for logging in. It has one logged Login operation that returns a
 * principal and may fail with a string validation fault or a known fault. QuircoIdentity is
 * registered as a known service type.
 */
using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Security;
using Quirco.Common.Infrastructure.Faults;
using Quirco.Common.Infrastructure.Security;
using Quirco.Common.Infrastructure.WCF;
using Quirco.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts
{
    [ServiceContract(Namespace = "http://hotel-services.example")]
    [FaultContractBehavior]
    [ServiceKnownType(typeof(QuircoIdentity))]
    public interface IAuthenticationService
    {
        [OperationContract]
        [FaultContract(typeof(ValidationFault<string>))]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        TorvitroPrincipal Login();
    }
}
