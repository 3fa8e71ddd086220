/*
 * Carries one bank-statement import: the parsed documents as items, each with its status, matched
 * folios, error text and direction, and the settings that go with the whole import. The settings
 * are the property, the transaction codes for companies, individuals and direct bill, and a
 * payment distribution mode. GetUniqueId turns an item into a dotted key built from its payer,
 * payment date and document number.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Runtime.Serialization;
using Torvitro.HMS.BL.Contracts.Folio;
using Quirco.Common.Infrastructure._1cParser;

namespace Torvitro.HMS.BL.Contracts.Accounting
{
    [DataContract]
    [KnownType(typeof(BankExchangeItemStatus))]
    public class BankExchangeImportItem
    {
        [DataMember]
        public BankExchangeItemStatus Status { get; set; }

        [DataMember]
        public FolioInfo FolioInfo { get; set; }

        [DataMember]
        public FolioInfo BookingFolioInfo { get; set; }
        
        [DataMember]
        public string ErrorText { get; set; }

        [DataMember]
        public BankExchangeDocument Document { get; set; }

        [DataMember]
        public bool IsOutgoingPayment { get; set; }

        /// <summary>
        /// The key is payer.yyyyMMdd.number. The payer is the INN, or the account number when the
        /// INN is empty or all zeros. A missing PaymentDate takes today's date, so the key then
        /// depends on the day it is built. A non-null index is added as a suffix, for example ".2".
        /// Index 0 is added only when FolioInfo is set, so an unmatched item with index 0 keeps the
        /// bare key.
        /// </summary>
        public string GetUniqueId(int? index = null)
        {
            bool useInn = !string.IsNullOrEmpty(Document.PayerAccount.INN)
                          && !Document.PayerAccount.INN.All(c => c == '0');
            string result =
                $"{(useInn ? Document.PayerAccount.INN : Document.PayerAccount.Number)}.{Document.PaymentDate?.ToString("yyyyMMdd") ?? DateTime.Today.ToString("yyyyMMdd")}.{Document.Number}";
            if (index != null && (index != 0 || FolioInfo != null))
                result += "." + index;
            return result;
        }
    }

    [DataContract]
    [KnownType(typeof(PaymentDistributionMode))]
    public class BankExchangeImportModel
    {
        [DataMember, Required]
        public long PropertyId { get; set; }

        [DataMember]
        public long CompanyBankTransactionCodeId { get; set; }

        [DataMember]
        public long IndividualBankTransactionCodeId { get; set; }

        [DataMember]
        public long? DirectBillTransactionCodeId { get; set; }

        /// <summary>
        /// This property has no [DataMember], so the data contract serializer does not send it with
        /// the model.
        /// </summary>
        public bool ProcessOutgoingPayments { get; set; }

        [DataMember]
        public BankExchangeImportItem[] Items { get; set; }

        [DataMember]
        public PaymentDistributionMode Mode { get; set; }
    }
}
