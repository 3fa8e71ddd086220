/*
 * A pocket of a folio, tied to it by FolioId. It holds its own transactions, optional payer
 * account and credit limit amount, and four local-currency balance figures. Its standard pocket,
 * by StandardFolioPocketId, is what the comments below name as the source of SortOrder and
 * IsNonCashTransfer. The NotMapped members (the non-cash flag, sort order, payer name, Summary and
 * InitialBalance) travel to clients but are not stored. Folio combines pockets: AllTransactions
 * flattens their Transactions, and NotLoadedTransactionsCount sums their Summary counts.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class FolioPocket : TaggedEntity
    {
        [DataMember]
        public long FolioId { get; set; }

        [DataMember]
        public Folio Folio { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Required link: every pocket is based on a standard pocket.
        /// </summary>
        [DataMember]
        public long StandardFolioPocketId { get; set; }

        [DataMember]
        public StandardFolioPocket StandardFolioPocket { get; set; }

        /// <summary>
        /// Optional paying account; PayerAccountName below carries its display name.
        /// </summary>
        [DataMember]
        public long? PayerAccountId { get; set; }

        [DataMember]
        public Account PayerAccount { get; set; }

        [DataMember]
        public decimal? CreditLimitAmount { get; set; }

        [DataMember]
        public decimal LocalCurrencyBalance { get; set; }

        [DataMember]
        public decimal LocalCurrencyBalanceForecast { get; set; }

        [DataMember]
        public decimal LocalCurrencyPaymentsAmount { get; set; }

        [DataMember]
        public decimal LocalCurrencyStayAmount { get; set; }

        /// <summary>
        /// May be null when not loaded, and Folio.AllTransactions then skips the pocket;
        /// transactions left out are described by Summary instead.
        /// </summary>
        [DataMember]
        public List<Transaction> Transactions { get; set; }

        /// <summary>
        /// The pocket takes non-cash transfers (from its standard pocket).
        /// </summary>
        [DataMember]
        [NotMapped]
        public bool IsNonCashTransfer { get; set; }

        /// <summary>
        /// Display order of the pocket (that of its standard pocket).
        /// </summary>
        [DataMember]
        [NotMapped]
        public int SortOrder { get; set; }

        /// <summary>
        /// Display name of the paying account.
        /// </summary>
        [DataMember]
        [NotMapped]
        public string PayerAccountName { get; set; }

        /// <summary>
        /// Describes the pocket's transactions missing from Transactions;
        /// Folio.NotLoadedTransactionsCount counts a null Summary as zero.
        /// </summary>
        [DataMember]
        [NotMapped]
        public FolioPocketSummary Summary { get; set; }

        /// <summary>
        /// Not stored; the same four figures as the balances above, in a FinancialAccountBalance.
        /// </summary>
        [DataMember]
        [NotMapped]
        public FinancialAccountBalance InitialBalance { get; set; }
    }
}
