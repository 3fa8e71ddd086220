// Stand-in for the Quirco device integration library: how a receipt was paid.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public enum FiscalPaymentType
    {
        Cash,
        Electronic,
        Cashless,
        PrepaidAmount,
        PostFiscalization,
        TechSpecificPayment,
        OtherPayment
    }
}
