/*
 * Invoice type dictionary entry holding numbering and naming templates, flags for strictness,
 * fiscalization and closing, a grouping mode, an optional printable form, and the transaction
 * codes linked through InvoiceTypeTransactionCode. ApplicableForFolioType reads the
 * comma-separated ApplicableFolioTypes string to decide which folio types may use this invoice
 * type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class InvoiceType : DictionaryEntity
    {
        [DataMember]
        public string NumberTemplate { get; set; }

        [DataMember]
        public string TransactionNameTemplates { get; set; }

        [DataMember]
        public bool Strict { get; set; }

        [DataMember]
        public bool RequiresBlank { get; set; }

        [DataMember]
        public bool DetailedFiscalization { get; set; }

        [DataMember]
        public bool RecalcLocalCurrency { get; set; }

        [DataMember]
        public bool IncludeTransactionsFromSharedFolios { get; set; }

        [DataMember]
        public bool UnboundTransationsOnly { get; set; }

        [DataMember]
        public bool RequireZeroBalanceOnClose { get; set; }

        [DataMember]
        public AutoGroupTransactionsType AutoGroupTransactionsType { get; set; }

        [DataMember]
        public string ApplicableFolioTypes { get; set; }

        [DataMember]
        public long? PrintableFormId { get; set; }

        [DataMember]
        public virtual PrintableForm PrintableForm { get; set; }

        [DataMember]
        public virtual List<InvoiceTypeTransactionCode> TransactionCodes { get; set; }

        /// <summary>
        /// ApplicableFolioTypes holds comma-separated folio types (names or numbers); empty means any.
        /// </summary>
        public bool ApplicableForFolioType(FolioType folioType)
        {
            // A null or empty list means every folio type qualifies.
            if (string.IsNullOrEmpty(ApplicableFolioTypes))
                return true;
            // Each piece goes through Enum.Parse, which accepts member names or numbers; for
            // example "0,2" matches the folio types numbered 0 and 2. An unknown name or an empty
            // piece, such as one left by a trailing comma, makes Parse throw ArgumentException.
            return ApplicableFolioTypes.Split(',').Select(s => (FolioType)Enum.Parse(typeof(FolioType), s)).Contains(folioType);
        }
    }
}
