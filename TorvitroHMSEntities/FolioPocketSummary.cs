/*
 * Summary of the transactions of a pocket that were not loaded with it: their count, a date, and
 * revenue and payment sums in two forms, plain and currency. Folio.NotLoadedTransactionsCount adds
 * up the count over all pockets.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Torvitro.HMS.Entities.Base;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Shared;
using Torvitro.HMS.Shared;

namespace Torvitro.HMS.Entities
{
    [DataContract(IsReference = true)]
    public class FolioPocketSummary
    {
        [DataMember]
        public DateTime NotLoadedTransactionsDate { get; set; }

        [DataMember]
        public int NotLoadedTransactionsCount { get; set; }

        [DataMember]
        public decimal NotLoadedRevenueSum { get; set; }

        [DataMember]
        public decimal NotLoadedPaymentsSum { get; set; }

        [DataMember]
        public decimal NotLoadedRevenueCurrencySum { get; set; }

        [DataMember]
        public decimal NotLoadedPaymentsCurrencySum { get; set; }
    }
}
