// Stand-in for the Quirco device integration library: the seller's bank details on a receipt.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class RecipientInfo
    {
        public string BankName { get; set; }

        public string PaymentAccount { get; set; }
    }
}
