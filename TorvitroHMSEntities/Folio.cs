using System;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;
using Quirco.Common.DeviceIntergration.CreditCard;
using Quirco.Common.Entities.Security;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Workflow;
using Quirco.Common.Entities;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class Folio : TaggedEntity
    {
        [DataMember]
        public string GenericNo { get; set; }

        [DataMember]
        public string Name { get; set; }

        /// <summary>
        /// Number and name of the folio, for example "1024-Main".
        /// </summary>
        [NotMapped]
        public string FolioFullName => GenericNo + "-" + Name;

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public FolioType Type { get; set; }

        [DataMember]
        public long? LocalCurrencyId { get; set; }

        [DataMember]
        public Currency LocalCurrency { get; set; }

        [DataMember]
        public long BaseCurrencyId { get; set; }

        [DataMember]
        public Currency BaseCurrency { get; set; }

        [DataMember]
        public long TaxSchemaId { get; set; }

        [DataMember]
        public TaxSchema TaxSchema { get; set; }

        [DataMember]
        public long? MarketingDataId { get; set; }

        [DataMember]
        public MarketingData MarketingData { get; set; }

        [DataMember]
        public long? ManagerUserId { get; set; }

        [DataMember]
        public User ManagerUser { get; set; }

        [DataMember]
        public long? CreditLimitId { get; set; }

        [DataMember]
        public CreditLimit CreditLimit { get; set; }

        [DataMember]
        public decimal? CreditLimitAmount { get; set; }

        [DataMember]
        public bool IsCreditPostAllowed { get; set; }

        [DataMember]
        public DateTime? CurrencyExchangeDate { get; set; }

        [DataMember]
        public decimal LocalCurrencyBalance { get; set; }

        [DataMember]
        public decimal LocalCurrencyBalanceForecast { get; set; }

        [DataMember]
        public decimal LocalCurrencyPaymentsAmount { get; set; }

        [DataMember]
        public decimal LocalCurrencyStayAmount { get; set; }

        [DataMember]
        public List<FolioPocket> Pockets { get; set; }

        [DataMember]
        public List<AutoTransferInstruction> TransferInstructions { get; set; }

        [DataMember]
        public List<AutoTransferInstruction> IncomingTransferInstructions { get; set; }

        /// <summary>
        /// Instructions of the owner's templates that apply to this folio; filled by the server.
        /// </summary>
        [DataMember]
        [NotMapped]
        public List<AutoTransferInstruction> InheritedTransferInstructions { get; set; }

        [DataMember]
        public List<Service> Services { get; set; }

        [DataMember]
        public List<Contract> Contracts { get; set; }

        [DataMember]
        public List<Invoice> Invoices { get; set; }

        [DataMember]
        public List<CreditCardOperation> CreditCardOperations { get; set; }

        [DataMember]
        public List<Reservation> Reservations { get; set; }

        [DataMember]
        public List<GroupBooking> GroupBookings { get; set; }

        [DataMember]
        public List<GuestProfile> GuestProfiles { get; set; }

        [DataMember]
        [NotMapped]
        public FinancialAccountBalance InitialBalance { get; set; }

        /// <summary>
        /// Transactions of all pockets; corrected transactions and their counter entries only with
        /// <paramref name="includeCorrections"/>.
        /// </summary>
        public IEnumerable<Transaction> AllTransactions(bool includeCorrections = false)
        {
            var all = (Pockets ?? new List<FolioPocket>())
                .Where(p => p.Transactions != null)
                .SelectMany(p => p.Transactions);
            return includeCorrections ? all : all.Where(t => t.CorrectionKind == CorrectionKind.None);
        }

        /// <summary>
        /// Transactions of the folio's pockets that were not loaded with them (counted by the
        /// server in the pockets' summaries).
        /// </summary>
        public int NotLoadedTransactionsCount()
        {
            return (Pockets ?? new List<FolioPocket>()).Sum(p => p.Summary?.NotLoadedTransactionsCount ?? 0);
        }

        /// <summary>
        /// This folio's instance of the given transaction (equal to it), or null.
        /// </summary>
        public Transaction GetMatchedTransaction(Transaction transaction)
        {
            return AllTransactions(true).FirstOrDefault(t => t.Equals(transaction));
        }

        /// <summary>
        /// Amount held by the card preauthorizations of the pocket that are still open (not
        /// consumed, closed or corrected), with the sign of their payment transactions; null when
        /// the folio has no such pocket or its transactions are not loaded.
        /// </summary>
        public decimal? GetActivePreauthorizationsAmount(long folioPocketId)
        {
            var pocket = Pockets?.FirstOrDefault(p => p.Id == folioPocketId);
            if (pocket?.Transactions == null)
                return null;
            var consumed = AllTransactions(true)
                .Select(t => t.GetLastSuccessOperation())
                .Where(o => o != null && (o.OperationType == CreditCardOperationType.PreauthorizationConsume || o.OperationType == CreditCardOperationType.PreauthorizationCompletion))
                .Select(o => o.PreauthReferenceNumber)
                .ToList();
            return pocket.Transactions
                .Where(t => !t.IsDeleted && t.CorrectionKind == CorrectionKind.None)
                .Where(t =>
                {
                    var operation = t.GetLastSuccessOperation();
                    return operation != null && operation.OperationType == CreditCardOperationType.Preauthorization &&
                           !consumed.Contains(operation.PreauthReferenceNumber);
                })
                .Sum(t => t.LocalCurrencyAmount);
        }
    }
}
