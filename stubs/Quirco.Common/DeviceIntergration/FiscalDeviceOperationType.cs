// Stand-in for the Quirco device integration library: what a fiscal printer is asked to do.
namespace Quirco.Common.DeviceIntergration
{
    public enum FiscalDeviceOperationType
    {
        Payment,
        Refund,
        SALE,
        SALE_PETTY_CASH_TOP_UP,
        PrintFiscalCheck,
        PrintRawString,
        OpenShift,
        XReport,
        ZReport,
        StatusInformation,
        GetCashboxAmount,
        PutCash,
        TakeCash
    }
}
