// Stand-in for the Quirco device integration library: what a receipt item is (fiscal item sign).
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public enum CheckItemType
    {
        Goods,
        Excise,
        Job,
        Service,
        PaymentMethod,
        PrepaymentForFutureSale
    }
}
