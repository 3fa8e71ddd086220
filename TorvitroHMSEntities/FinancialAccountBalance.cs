/*
 * Four local-currency figures of an account: balance, forecast balance, payments amount and stay
 * amount. Folio and FolioPocket carry the same four fields and use this type for their
 * InitialBalance.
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
    public class FinancialAccountBalance
    {
        [DataMember]
        public decimal LocalCurrencyBalance { get; set; }

        [DataMember]
        public decimal LocalCurrencyBalanceForecast { get; set; }

        [DataMember]
        public decimal LocalCurrencyPaymentsAmount { get; set; }

        [DataMember]
        public decimal LocalCurrencyStayAmount { get; set; }
    }
}
