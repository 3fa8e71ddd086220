/*
 * Exposes a currency dictionary entry and turns its NLS code into culture-aware formatting.
 * CultureInfo is built from NlsCode and reused while the name still matches. Format and
 * CurrencySymbol both fall back to defaults when no code is set. The remaining properties pass
 * names, exchange units, the ISO code and rounding settings straight through to the entity.
 */
using System;
using System.Globalization;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities.Formulas;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    using Currency = Torvitro.HMS.Entities.Dictionaries.Currency;

    public class CurrencyViewModel : PropertySpecificDictionaryViewModel<Currency>
    {
        private CultureInfo _cultureInfo;
        /// <summary>
        /// Marked as depending on NlsCode, since its value is derived from that field on each read.
        /// </summary>
        [AffectedByProperties("NlsCode")]
        public CultureInfo CultureInfo
        {
            get
            {
                // An empty or null code means no culture; a code that .NET does not recognise
                // makes the CultureInfo constructor throw.
                if (string.IsNullOrEmpty(NlsCode))
                {
                    return null;
                }
                
                if (_cultureInfo == null || _cultureInfo.Name != NlsCode)
                {
                    _cultureInfo = new CultureInfo(NlsCode);
                }
                return _cultureInfo;
            }
        }

        private string _currencySymbol;
        public string Format(decimal sum)
        {
            // Formats as currency and strips a zero fraction only when a space follows it: "1
            // 500,00 X" becomes "1 500 X", while a symbol-first result such as "$1,500.00" keeps
            // its decimals. Without a culture, the invariant culture is used.
            return sum.ToString("c", CultureInfo ?? CultureInfo.InvariantCulture).Replace(",00 ",
                " ").Replace(".00 ", " ");
        }
        public string CurrencySymbol
        {
            get
            {
                if (_currencySymbol == null)
                {
                    // Computed once from the culture's region and then cached; with no culture,
                    // the cached value is an empty string.
                    _currencySymbol = CultureInfo == null ? "" : new RegionInfo(CultureInfo.LCID).CurrencySymbol;
                }
                return _currencySymbol;
            }
        }
        public string NlsCode { get { return Model.NlsCode; } set { Model.NlsCode = value; OnPropertyChanged("NlsCode"); } }
        public string NameOne { get { return Model.NameOne; } set { Model.NameOne = value; OnPropertyChanged("NameOne"); } }
        public string NameTwo { get { return Model.NameTwo; } set { Model.NameTwo = value; OnPropertyChanged("NameTwo"); } }
        public string NameMany { get { return Model.NameMany; } set { Model.NameMany = value; OnPropertyChanged("NameMany"); } }
        public string ExchangeSymbol { get { return Model.ExchangeSymbol; } set { Model.ExchangeSymbol = value; OnPropertyChanged("ExchangeSymbol"); } }
        public int ExchangeUnitsCount { get { return Model.ExchangeUnitsCount; } set { Model.ExchangeUnitsCount = value; OnPropertyChanged("ExchangeUnitsCount"); } }
        public string ExchangeUnitNameOne { get { return Model.ExchangeUnitNameOne; } set { Model.ExchangeUnitNameOne = value; OnPropertyChanged("ExchangeUnitNameOne"); } }
        public string ExchangeUnitNameTwo { get { return Model.ExchangeUnitNameTwo; } set { Model.ExchangeUnitNameTwo = value; OnPropertyChanged("ExchangeUnitNameTwo"); } }
        public string ExchangeUnitNameMany { get { return Model.ExchangeUnitNameMany; } set { Model.ExchangeUnitNameMany = value; OnPropertyChanged("ExchangeUnitNameMany"); } }
        public string IsoCode { get { return Model.IsoCode; } set { Model.IsoCode = value; OnPropertyChanged("IsoCode"); } }
        /// <summary>
        /// RoundTo and CurrencyRoundingMode skip unchanged values, while the string setters above
        /// notify on every assignment.
        /// </summary>
        public decimal RoundTo { get { return Model.RoundTo; } set { if (Model.RoundTo == value) return; Model.RoundTo = value; OnPropertyChanged("RoundTo"); } }
        public RoundingMode CurrencyRoundingMode { get { return Model.RoundingMode; } set { if (Model.RoundingMode == value) return; Model.RoundingMode = value; OnPropertyChanged("CurrencyRoundingMode"); } }
        
        public CurrencyViewModel(Currency model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
