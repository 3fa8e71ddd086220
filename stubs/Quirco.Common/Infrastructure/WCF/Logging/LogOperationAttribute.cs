// Stand-in for the Quirco framework (Quirco.Common): logs each call of the operation with its
// duration and outcome.
using System;
using System.Diagnostics;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using Common.Logging;

namespace Quirco.Common.Infrastructure.WCF.Logging
{
    [AttributeUsage(AttributeTargets.Method)]
    public class LogOperationAttribute : Attribute, IOperationBehavior
    {
        public void AddBindingParameters(OperationDescription operationDescription, BindingParameterCollection bindingParameters)
        {
        }

        public void ApplyClientBehavior(OperationDescription operationDescription, ClientOperation clientOperation)
        {
            clientOperation.ClientParameterInspectors.Add(new OperationLogger());
        }

        public void ApplyDispatchBehavior(OperationDescription operationDescription, DispatchOperation dispatchOperation)
        {
        }

        public void Validate(OperationDescription operationDescription)
        {
        }

        private sealed class OperationLogger : IParameterInspector
        {
            private static readonly ILog Log = LogManager.GetLogger<LogOperationAttribute>();

            public object BeforeCall(string operationName, object[] inputs)
            {
                Log.Debug($"{operationName} started");
                return Stopwatch.StartNew();
            }

            public void AfterCall(string operationName, object[] outputs, object returnValue, object correlationState)
            {
                Log.Debug($"{operationName} finished in {((Stopwatch)correlationState).ElapsedMilliseconds} ms");
            }
        }
    }
}
