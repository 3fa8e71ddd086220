/*
 * Edits one exchange rate between a currency and a base currency over a start date and an optional
 * end date. Unlike the dictionary view models beside it, it derives from ContextAwareViewModel,
 * whose constructor receives only the context. The entity is set afterwards through UpdateModel.
 * Both currency references are looked up in the context's shared dictionaries. The property's
 * current business date decides whether the rate may still be edited.
 */
using System;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public sealed class CurrencyExchangeRateViewModel : ContextAwareViewModel<CurrencyExchangeRate>
    {
        public CurrencyExchangeRateViewModel(CurrencyExchangeRate model, ViewModelContext context)
            : base(context)
        {
            UpdateModel(model);
        }

        public decimal ExchangeRate
        {
            get { return Model.ExchangeRate; }
            set
            {
                Model.ExchangeRate = value;
                OnPropertyChanged("ExchangeRate");
            }
        }

        public DateTime StartDateTime
        {
            get { return Model.StartDateTime; }
            set
            {
                if (Model.StartDateTime == value) return;
                Model.StartDateTime = value;
                OnPropertyChanged("StartDateTime");
            }
        }

        public DateTime? EndDateTime
        {
            get { return Model.EndDateTime; }
            set
            {
                if (Model.EndDateTime == value) return;
                Model.EndDateTime = value;
                OnPropertyChanged("EndDateTime");
            }
        }

        public long CurrencyId
        {
            get { return Model.CurrencyId; }
            set
            {
                if (Model.CurrencyId == value) return;
                Model.CurrencyId = value;
                OnPropertyChanged("CurrencyId");
            }
        }

        public long BaseCurrencyId
        {
            get { return Model.BaseCurrencyId; }
            set
            {
                if (Model.BaseCurrencyId == value) return;
                Model.BaseCurrencyId = value;
                OnPropertyChanged("BaseCurrencyId");
            }
        }

        public CurrencyViewModel BaseCurrency
        {
            get { return Context.Dictionaries.Currency.Get(Model.BaseCurrencyId); }
            set
            {
                if (value == null || Model.BaseCurrencyId != value.Id)
                {
                    // Null clears the id to 0 and always notifies; a currency with a different id
                    // stores its model id.
                    Model.BaseCurrencyId = value?.Model.Id ?? 0;
                    OnPropertyChanged("BaseCurrency");
                }
            }
        }

        public CurrencyViewModel Currency
        {
            get { return Context.Dictionaries.Currency.Get(Model.CurrencyId); }
            set
            {
                if (value == null || Model.CurrencyId != value.Id)
                {
                    Model.CurrencyId = value?.Model.Id ?? 0;
                    OnPropertyChanged("Currency");
                }
            }
        }

        /// <summary>
        /// The business date of the property the security context currently points to, read through
        /// the Property dictionary on every access.
        /// </summary>
        public DateTime CurrentDate { get { return Context.Dictionaries.Property.Get(Context.SecurityContext.CurrentPropertyId).Model.CurrentDate; } }

        public bool IsReadOnlyCurrencyExchangeRate
        {
            // Editable only for an open rate that starts on the current business date. A start on
            // that same day with no end gives false. Any other start day, or any end date, gives
            // true. Times of day are ignored.
            get { return StartDateTime.Date != CurrentDate.Date || EndDateTime != null; }
        }
    }
}
