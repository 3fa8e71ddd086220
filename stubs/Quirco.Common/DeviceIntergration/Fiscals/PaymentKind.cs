// Stand-in for the Quirco device integration library: the settlement sign of a receipt item (full
// payment, prepayment, advance, credit...).
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public enum PaymentKind
    {
        FullPaid,
        FR,
        FRV,
        FSV,
        PartialPayment,
        ReceiptCredit,
        PostFiscalization
    }
}
