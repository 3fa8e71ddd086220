/*
 * A currency dictionary entry holding ISO and NLS codes and names in three numeric forms. It also
 * holds exchange unit settings and the rounding rule, exchange rates, and back-references to the
 * packages, rates, properties and transactions that use it. Round applies the rounding rule to an
 * amount.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Quirco.Common.Entities.Formulas;
using Torvitro.HMS.Entities.Base;

namespace Torvitro.HMS.Entities.Dictionaries
{
    [DataContract(IsReference = true)]
    public class Currency : PropertySpecificDictionary
    {
        [DataMember]
        public string IsoCode { get; set; }

        [DataMember]
        public string NlsCode { get; set; }

        [DataMember]
        public string NameOne { get; set; }

        [DataMember]
        public string NameTwo { get; set; }

        [DataMember]
        public string NameMany { get; set; }

        [DataMember]
        public int ExchangeUnitsCount { get; set; }

        [DataMember]
        public string ExchangeSymbol { get; set; }

        [DataMember]
        public string ExchangeUnitNameOne { get; set; }

        [DataMember]
        public string ExchangeUnitNameTwo { get; set; }

        [DataMember]
        public string ExchangeUnitNameMany { get; set; }

        /// <summary>
        /// RoundTo and RoundingMode are read together only by Round below. Changing either one
        /// changes every amount rounded through it.
        /// </summary>
        [DataMember]
        public decimal RoundTo { get; set; }

        [DataMember]
        public RoundingMode RoundingMode { get; set; }

        [DataMember]
        public virtual List<CurrencyExchangeRate> ExchangeRates { get; set; }

        [DataMember]
        public virtual List<Package> UsedInPackages { get; set; }

        [DataMember]
        public virtual List<Rate> UsedInRates { get; set; }

        [DataMember]
        public virtual List<Property> UsedInProperties { get; set; }

        /// <summary>
        /// A transaction refers to a currency in two roles, local and main, so each role has its
        /// own relation and list.
        /// </summary>
        [DataMember]
        public virtual List<Transaction> UsedInTransactionsAsLocalCurrency { get; set; }

        [DataMember]
        public virtual List<Transaction> UsedInTransactionsAsMainCurrency { get; set; }

        /// <summary>
        /// The amount rounded as amounts in this currency are (to RoundTo by RoundingMode).
        /// </summary>
        public decimal Round(decimal amount)
        {
            // The decimal Round extension in scope does the work; this method only supplies this
            // currency's step and mode.
            return amount.Round(RoundTo, RoundingMode);
        }
    }
}
