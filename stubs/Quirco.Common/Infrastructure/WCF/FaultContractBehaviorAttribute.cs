// Stand-in for the Quirco framework (Quirco.Common): lets every operation of the contract fault with
// a KnownFault, declared or not, so business errors reach the client typed.
using System;
using System.Linq;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Quirco.Common.Infrastructure.Faults;

namespace Quirco.Common.Infrastructure.WCF
{
    [AttributeUsage(AttributeTargets.Interface | AttributeTargets.Class)]
    public class FaultContractBehaviorAttribute : Attribute, IContractBehavior
    {
        public void AddBindingParameters(ContractDescription contractDescription, ServiceEndpoint endpoint, BindingParameterCollection bindingParameters)
        {
            foreach (var operation in contractDescription.Operations)
            {
                if (operation.Faults.Any(f => f.DetailType == typeof(KnownFault)))
                    continue;
                var action = (contractDescription.Namespace ?? string.Empty).TrimEnd('/') + "/" + contractDescription.Name + "/" + operation.Name + "KnownFaultFault";
                operation.Faults.Add(new FaultDescription(action) { DetailType = typeof(KnownFault), Name = nameof(KnownFault) });
            }
        }

        public void ApplyClientBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, ClientRuntime clientRuntime)
        {
        }

        public void ApplyDispatchBehavior(ContractDescription contractDescription, ServiceEndpoint endpoint, DispatchRuntime dispatchRuntime)
        {
        }

        public void Validate(ContractDescription contractDescription, ServiceEndpoint endpoint)
        {
        }
    }
}
