// Stand-in for the Quirco device integration library: the buyer printed on a receipt.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class ContragentInfo
    {
        public string Name { get; set; }

        public string Inn { get; set; }

        public string ZipCode { get; set; }

        public string City { get; set; }

        public string Country { get; set; }

        public string Address { get; set; }

        public string BankName { get; set; }

        public string BankAccountNumber { get; set; }
    }
}
