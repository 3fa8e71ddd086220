// Stand-in for the Quirco framework (Quirco.Common).
namespace Quirco.Common.Infrastructure.Faults
{
    public enum KnownFaultType
    {
        Error,
        Warning,
        OperationConfirmation
    }
}
