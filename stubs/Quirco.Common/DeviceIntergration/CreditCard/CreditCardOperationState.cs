// Stand-in for the Quirco device integration library: how a card operation ended.
namespace Quirco.Common.DeviceIntergration.CreditCard
{
    public enum CreditCardOperationState
    {
        Unknown,
        Success,
        Preauthorized,
        Timeout,
        Fail
    }
}
