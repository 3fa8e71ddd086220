// Stand-in for the Quirco device integration library: one sold item of a fiscal receipt.
namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class FiscalCheckItem
    {
        public string ItemId { get; set; }

        public string ItemName { get; set; }

        public decimal Quantity { get; set; }

        /// <summary>
        /// Price of one item in local currency, after discount.
        /// </summary>
        public decimal ItemPrice { get; set; }

        public decimal ItemPriceBeforeDiscount { get; set; }

        public decimal ItemCurrencyPrice { get; set; }

        public decimal ItemCurrencyPriceBeforeDiscount { get; set; }

        public string CurrencyCode { get; set; }

        public string TaxCode { get; set; }

        public CheckItemType ItemType { get; set; }

        public PaymentKind PaymentKind { get; set; }

        public string GeneralAccountCode { get; set; }

        public AgentInfo Agent { get; set; }

        public MarkingInfo MarkingData { get; set; }
    }
}
