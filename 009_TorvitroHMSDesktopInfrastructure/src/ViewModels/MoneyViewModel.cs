/*
 * Money value for display: an amount with an optional currency id, where the currency is looked up
 * from the dictionaries for formatting. The currency lookup is cached on first use, while
 * AddToAmount changes Amount in place.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Entities.Formulas;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.Infrastructure.ViewModels
{
    public class MoneyViewModel : ViewModel
    {
        private CurrencyViewModel _currency;

        public MoneyViewModel(MoneyViewModel copyFrom) : this(copyFrom.Dictionaries, copyFrom.Amount, copyFrom.CurrencyId)
        { }

        public MoneyViewModel(DictionaryRegistry dictionaries, decimal amount, long? currencyId)
        {
            Dictionaries = dictionaries;
            Amount = amount;
            CurrencyId = currencyId;
        }

        /// <summary>
        /// A null price leaves Amount at 0 and CurrencyId null.
        /// </summary>
        public MoneyViewModel(DictionaryRegistry dictionaries, Price? price)
        {
            Dictionaries = dictionaries;
            if(price.HasValue)
            {
                Amount = price.Value.Amount;
                CurrencyId = price.Value.CurrencyId;
            }
        }

        public DictionaryRegistry Dictionaries { get; }
        public decimal Amount { get; private set; }
        public long? CurrencyId { get;  }
        public string DisplayValue => ToString();

        /// <summary>
        /// Cached after the first lookup; CurrencyId is read-only, so the cached currency stays
        /// correct.
        /// </summary>
        public CurrencyViewModel Currency => _currency ?? (_currency = Dictionaries.Currency.Get(CurrencyId));
        public string CurrencySign => Currency?.CurrencySymbol;
        public override string ToString()
        {
            // Without a currency it falls back to the current culture's currency format.
            return Currency != null ? Currency.Format(Amount) : Amount.ToString("C");
        }

        public void AddToAmount(decimal amount)
        {
            Amount += amount;
        }

        public override bool Equals(object obj)
        {
            var money = obj as MoneyViewModel;
            if (money == null)
                return false;

            // Two values are equal when both amount and currency id match; Dictionaries is not
            // compared.
            return Amount == money.Amount && CurrencyId == money.CurrencyId;
        }
    }
}
