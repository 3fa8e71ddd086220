/*
 * Summarizes credit-card preauthorizations on one folio, which is captured at construction.
 * GetPreauthorizations returns a deferred LINQ query, so each enumeration reads the folio again,
 * and GetPreauthStatus classifies each group.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.Entities;
using Quirco.Common.DeviceIntergration.CreditCard;

namespace Torvitro.HMS.BL.Contracts.Folio.Preauthorization
{
    public class FolioPreauthManager
    {
        private readonly Entities.Folio _folio;

        public FolioPreauthManager(Entities.Folio folio)
        {
            _folio = folio;
        }

        public IEnumerable<PreauthorizationInfo> GetPreauthorizations()
        {
            // Keeps transactions whose last successful operation is a preauthorization or
            // additional preauthorization with a non-empty reference number, then groups them by
            // that number. Amount negates and sums plain preauthorizations only: a
            // preauthorization of -100 plus an additional one of -50 gives 100. AuthCode comes
            // from the first plain preauthorization, or is null if there is none.
            return _folio.AllTransactions(true)
                .Where(t => t.GetLastSuccessOperation() != null &&
                            !string.IsNullOrEmpty(t.GetLastSuccessOperation().PreauthReferenceNumber) &&
                            (t.GetLastSuccessOperation().OperationType == CreditCardOperationType.Preauthorization ||
                             t.GetLastSuccessOperation().OperationType == CreditCardOperationType.AdditionalPreauthorization)).GroupBy(t => t.GetLastSuccessOperation().PreauthReferenceNumber)
                .Select(preauthGroup => new PreauthorizationInfo
                {
                    PreauthorizationReferenceNumber = preauthGroup.Key, 
                    Transactions = preauthGroup, 
                    Amount = preauthGroup.Where(t => t.GetLastSuccessOperation().OperationType == CreditCardOperationType.Preauthorization).Sum(t => -t.LocalCurrencyAmount), 
                    Status = GetPreauthStatus(preauthGroup),
                    AuthCode = preauthGroup.FirstOrDefault(t => t.GetLastSuccessOperation().OperationType == CreditCardOperationType.Preauthorization)?.GetLastSuccessOperation().AuthCode
                });
        }

        /// <summary>
        /// GroupBy never yields empty groups, so All is never vacuously true. For example, two
        /// transactions with one corrected give Closed.
        /// </summary>
        private PreauthorizationStatus GetPreauthStatus(IGrouping<string, Transaction> preauthGroup)
        {
            if (preauthGroup.All(t => t.CorrectionKind != CorrectionKind.None))
                return PreauthorizationStatus.Cancelled;
            if (preauthGroup.Any(t => t.CorrectionKind != CorrectionKind.None))
                return PreauthorizationStatus.Closed;
            return PreauthorizationStatus.Created;
        }
    }
}
