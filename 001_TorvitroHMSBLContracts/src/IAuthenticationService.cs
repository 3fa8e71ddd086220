using System.ServiceModel;
using Torvitro.HMS.BL.Contracts.Security;
using Jalbebex.Common.Infrastructure.Faults;
using Jalbebex.Common.Infrastructure.Security;
using Jalbebex.Common.Infrastructure.WCF;
using Jalbebex.Common.Infrastructure.WCF.Logging;

namespace Torvitro.HMS.BL.Contracts
{
    /// <summary>
    /// Login takes no arguments, so the caller identity comes from the channel credentials.
    /// Validation and known faults are declared as WCF faults.
    /// </summary>
    [ServiceContract(Namespace = "http://services.example")]
    [FaultContractBehavior]
    [ServiceKnownType(typeof(JalbebexIdentity))]
    public interface IAuthenticationService
    {
        [OperationContract]
        [FaultContract(typeof(ValidationFault<string>))]
        [FaultContract(typeof(KnownFault))]
        [LogOperation]
        TorvitroPrincipal Login();
    }
}
