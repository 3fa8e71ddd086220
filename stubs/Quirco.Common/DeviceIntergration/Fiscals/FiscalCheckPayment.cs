// Stand-in for the Quirco device integration library: one payment of a fiscal receipt.
using System;

namespace Quirco.Common.DeviceIntergration.Fiscals
{
    public class FiscalCheckPayment
    {
        public FiscalCheckPayment()
        {
        }

        public FiscalCheckPayment(FiscalPaymentType paymentType, decimal paymentAmount)
        {
            PaymentType = paymentType;
            PaymentAmount = paymentAmount;
        }

        public FiscalPaymentType PaymentType { get; set; }

        /// <summary>
        /// Amount in local currency.
        /// </summary>
        public decimal PaymentAmount { get; set; }

        public string CurrencyCode { get; set; }

        public decimal PaymentCurrencyAmount { get; set; }

        public string TaxCode { get; set; }

        public decimal IncludedTaxAmount { get; set; }

        public string Name { get; set; }

        public DateTime? Date { get; set; }
    }
}
