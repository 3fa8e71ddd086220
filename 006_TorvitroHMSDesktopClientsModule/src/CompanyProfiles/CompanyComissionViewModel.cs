/*
 * Wraps a CompanyComission entity for data binding: each property reads from and writes to the
 * model, and raises a change notification only when the value actually changes. The discount unit
 * controls the currency. Switching to currency units selects LocalCurrency, and switching to any
 * other unit clears it. The unit-dependent DisplayAmount and CurrencyChoiceEnabled are
 * re-announced whenever the unit changes. IsDefault also fires IsDefaultChanged, so an owning view
 * model can react, for example by keeping a single default commission.
 */
using System;
using Torvitro.HMS.Desktop.Common.Booking;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.ClientsModule.CompanyProfiles
{
    public sealed class CompanyComissionViewModel : ContextAwareViewModel<CompanyComission>
    {
        public CompanyComissionViewModel(ViewModelContext context, CompanyComission companyComission)
            : base(context)
        {
            UpdateModel(companyComission);
        }

        public long? CurrencyId
        {
            get { return Model.CurrencyId; }
            set
            {
                if (Model.CurrencyId == value) return;
                Model.CurrencyId = value;
                OnPropertyChanged("CurrencyId");
            }
        }

        public CurrencyViewModel Currency
        {
            // The currency is looked up from the Currency dictionary by the model's stored id, so
            // this view model holds no currency state of its own.
            get { return Dictionaries.Currency.Get(Model.CurrencyId); }
            set
            {
                // The early return applies only to a non-null value with the same id. Assigning
                // null always clears CurrencyId and raises the notification, even when it was
                // already null.
                if (value != null && Model.CurrencyId == value.Id) return;
                Model.CurrencyId = value?.Model.Id;
                OnPropertyChanged("Currency");
            }
        }

        public DiscountUnit DiscountUnits
        {
            get { return Model.DiscountUnits;}
            set
            {
                if (Model.DiscountUnits == value) return;
                Model.DiscountUnits = value;
                // The model's unit is updated first. The currency assignment then runs through the
                // Currency setter, so the currency id and its notification stay consistent with
                // the new unit.
                Currency = (Model.DiscountUnits == DiscountUnit.Currency)
                               ? LocalCurrency
                               : null;
                OnPropertyChanged("DiscountUnits");
                // These two properties have no setters of their own and are computed from
                // DiscountUnits, so a binding would go stale unless they are announced here.
                OnPropertyChanged("CurrencyChoiceEnabled");
                OnPropertyChanged("DisplayAmount");
            }
        }

        public event EventHandler IsDefaultChanged;

        public bool IsDefault
        {
            get { return Model.IsDefault; }
            set
            {
                if (Model.IsDefault == value) return;
                Model.IsDefault = value;
                OnPropertyChanged("IsDefault");
                // The handler is copied to a local first, so a subscriber that unsubscribes
                // between the null check and the call cannot cause a null invocation.
                var notifier = IsDefaultChanged;
                if (notifier != null) 
                    notifier(this, EventArgs.Empty);
            }
        }

        public string Name
        {
            get { return Model.Name; }
            set
            {
                if (Model.Name == value) return;
                Model.Name = value;
                OnPropertyChanged("Name");
            }
        }

        public decimal Amount
        {
            get { return Model.Amount; }
            set
            {

                if (Model.Amount == value) return;
                Model.Amount = value;
                OnPropertyChanged("Amount");
                // DisplayAmount depends on Amount, so it is announced too.
                OnPropertyChanged("DisplayAmount");
            }
        }

        public string DisplayAmount
        {
            get
            {
                // In percent mode Amount holds whole percents. For example, 15 becomes 0.15, which
                // "{0:P2}" renders as 15.00 with the culture's percent sign. In other modes the
                // selected currency's own formatting is used.
                return DiscountUnits == DiscountUnit.Percent
                           ? string.Format("{0:P2}", Amount/100M)
                           : Currency.Format(Amount);
            }
        }

        public bool CurrencyChoiceEnabled
        {
            get
            {
                return DiscountUnits == DiscountUnit.Currency;
            }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
