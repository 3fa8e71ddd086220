using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    /// <summary>
    /// ViewModel специфичного справочника Discount
    /// </summary>
    public class DiscountViewModel : PropertySpecificDictionaryViewModel<Discount>
    {
        #region Public Properties

        /// <summary>
        /// Единицы скидки - для переключалки типов скидок в UI
        /// </summary>
        public DiscountUnit DiscountUnits
        {
            // This always returns Percents, whatever the model holds.
            get { return DiscountUnit.Percents; }
        }

        /// <summary>
        /// Сумма скидки в долях
        /// </summary>
        public decimal DiscountAmount
        {
            // The model holds the discount as a fraction, so 0.2 means twenty percent.
            get{ return Model.DiscountAmount; }
            set
            {
                // No equality check is made, and only DiscountAmount is notified, not
                // DiscountAmountPercents.
                Model.DiscountAmount = value;
                OnPropertyChanged("DiscountAmount");
            }
        }

        /// <summary>
        /// Сумма скидки в процентах - для отображения в UI, т.к. в справочнике 0.2, а отображается 20
        /// </summary>
        public decimal DiscountAmountPercents
        {
            // For example, a stored value of 0.2 is shown as 20.
            get{ return Model.DiscountAmount * 100; }
            set
            {
                // For example, an entered value of 15 is stored as 0.15. Only this property's name
                // is notified.
                Model.DiscountAmount = value / 100;
                OnPropertyChanged("DiscountAmountPercents");
            }
        }

        #endregion

        #region Constructors

        public DiscountViewModel(Discount model, ViewModelContext context)
            : base(model, context)
        {
            UpdateModel(model);
        }

        #endregion
    }
}
