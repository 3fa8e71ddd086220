/*
 * Logs one card-terminal operation: its type, its resulting state, the amount and the terminal's
 * response fields. Those fields include the message, authorization code, reference numbers, card
 * id, issuer, card type, card hash and error code. It links to a transaction, folio, card type and
 * the external device that ran it. Every link id is nullable, so a record can be stored with none
 * of them set.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Quirco.Common.DeviceIntergration.CreditCard;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class CreditCardOperation : TaggedEntity
    {
        [DataMember]
        public long? TransactionId { get; set; }

        [DataMember]
        public Transaction Transaction { get; set; }

        [DataMember]
        public long? FolioId { get; set; }

        [DataMember]
        public Folio Folio { get; set; }

        [DataMember]
        public long? CreditCardTypeId { get; set; }

        [DataMember]
        public CreditCardType CreditCardType { get; set; }

        [DataMember]
        public long? ExternalDeviceId { get; set; }

        [DataMember]
        public ExternalDevice ExternalDevice { get; set; }

        /// <summary>
        /// OperationType, State and CardType come from the device integration library rather than
        /// this entity model.
        /// </summary>
        [DataMember]
        public CreditCardOperationType OperationType { get; set; }

        [DataMember]
        public ExternalDeviceOperationState State { get; set; }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public string AuthCode { get; set; }

        /// <summary>
        /// PreauthReferenceNumber, RRN and InvoiceNumber are stored as separate strings exactly as
        /// the terminal gave them.
        /// </summary>
        [DataMember]
        public string PreauthReferenceNumber { get; set; }

        [DataMember]
        public string RRN { get; set; }

        [DataMember]
        public string InvoiceNumber { get; set; }

        [DataMember]
        public string CardId { get; set; }

        [DataMember]
        public string CardIssuer { get; set; }

        [DataMember]
        public CardType CardType { get; set; }

        [DataMember]
        public string ExtraTransactionId { get; set; }

        /// <summary>
        /// Hash of the card number the terminal reported, to recognise the same card later.
        /// </summary>
        [DataMember]
        public string CardHash { get; set; }

        /// <summary>
        /// The terminal's code of a failed operation.
        /// </summary>
        [DataMember]
        public string ErrorCode { get; set; }

        [DataMember]
        public string ExtraData { get; set; }

        /// <summary>
        /// Nullable, so an operation can be stored without a processing time.
        /// </summary>
        [DataMember]
        public DateTime? ProcessingDateTime { get; set; }

        /// <summary>
        /// The record has no currency field of its own beside this amount.
        /// </summary>
        [DataMember]
        public decimal Amount { get; set; }
    }
}
