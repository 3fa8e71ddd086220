/*
 * A view model for the credit limit of one standard folio pocket. It wraps a
 * StandardFolioPocketCreditLimit entity, resolves the pocket through the dictionary registry and
 * exposes the optional limit both as a raw decimal (Amount) and as a cached money view
 * (CreditLimitAmount).
 */
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Shared;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.ViewModels.Attributes;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class StandardFolioPocketCreditLimitViewModel : ContextAwareViewModel<StandardFolioPocketCreditLimit>
    {
        private MoneyViewModel _creditLimitAmount;

        public StandardFolioPocketCreditLimitViewModel(StandardFolioPocketCreditLimit model, ViewModelContext context)
            : base(context)
        {
            UpdateModel(model);
        }

        public StandardFolioPocketViewModel StandrardFolioPocket
        {
            get { return Dictionaries.StandardFolioPocket.Get(Model.StandardFolioPocketId); }
            set
            {
                // Writes only when the pocket id actually differs, so reselecting the same pocket
                // raises no notification.
                if (Model.StandardFolioPocketId != value.Id)
                {
                    Model.StandardFolioPocketId = value.Model.Id;
                    OnPropertyChanged(() => StandrardFolioPocket);
                }
            }
        }

        /// <summary>
        /// The money view is rebuilt when Amount changes through the property notification, and its
        /// cached instance is dropped so the new amount is shown.
        /// </summary>
        [AffectedByProperties(nameof(Amount))]
        public MoneyViewModel CreditLimitAmount
        {
            get
            {
                // No money view exists when the limit is unset, so bindings receive null rather
                // than a zero amount.
                if (!Model.CreditLimitAmount.HasValue)
                    return null;
                return _creditLimitAmount ?? (_creditLimitAmount = new MoneyViewModel(Dictionaries, Model.CreditLimitAmount.Value, Context.CurrentProperty.Id));
            }
        }

        public decimal? Amount
        {
            get { return Model.CreditLimitAmount; }
            set
            {
                if (Model.CreditLimitAmount == value)
                    return;
                Model.CreditLimitAmount = value;
                // The cache is cleared before the notification, so the rebuild triggered by the
                // notification reads the new value.
                _creditLimitAmount = null;
                OnPropertyChanged(() => Amount);
            }
        }
    }
}
