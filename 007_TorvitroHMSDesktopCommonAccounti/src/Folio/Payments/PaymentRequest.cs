/*
 * Carries one payment to be posted to a folio: the transaction code, the amount and currency in
 * local terms, and optional card and acquiring details that are filled in through setters.
 */
using System;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Common.Accounting.Folio.Payments
{
    public class PaymentRequest
    {
        public long TransactionCodeId { get; set; }

        public decimal LocalCurrencyAmount { get; set; }
        public long LocalCurrencyId { get; set; }

        public CreditCardOperation CreditCardOperation { get; set; }
        public string CardId { get; set; }
        public string PreauthorizationReferenceNumber { get; set; }
        public string AuthCode { get; set; }
        public EquiringOperation AcquiringOperation { get; set; }
        public string CardHash { get; set; }

        public string InvoiceNumber { get; set; }

        public string TransactionUniqueId { get; }

        public bool SaveImmediately { get; set; }

        public PaymentRequest(long transactionCodeId, decimal localCurrencyAmount, long localCurrencyId)
        {
            TransactionCodeId = transactionCodeId;
            LocalCurrencyAmount = localCurrencyAmount;
            LocalCurrencyId = localCurrencyId;

            // Generated once per instance and read-only, so each PaymentRequest gets its own id:
            // the fixed "LGP-" prefix followed by a new GUID.
            TransactionUniqueId = "LGP-" + Guid.NewGuid();
        }
    }
}
