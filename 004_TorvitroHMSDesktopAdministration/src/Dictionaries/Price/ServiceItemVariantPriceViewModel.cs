/*
 * View model for the price of one service item variant, pairing the variant with an editable
 * nullable cost and a free-text complex price, both raising change notifications for binding.
 */
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.SimpleLocalizer;
namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries.Price
{
    public class ServiceItemVariantPriceViewModel : ViewModel
    {
        public ServiceItemVariantPriceViewModel(ServiceItemVariantViewModel serviceItemVariant)
        {
            ServiceItemVariant = serviceItemVariant;
        }

        /// <summary>
        /// Set only by the constructor.
        /// </summary>
        public ServiceItemVariantViewModel ServiceItemVariant { get; private set; }

        #region View Properties

        private decimal? _priceItemCost;


        public decimal? PriceItemCost
        {
            get { return _priceItemCost; }
            set
            {
                // Equal values, including null to null, return early so no PropertyChanged is
                // raised for an assignment that changes nothing.
                if (value == _priceItemCost) { return; }
                _priceItemCost = value;
                OnPropertyChanged("PriceItemCost");
            }
        }


        private string _priceComplexPrice;

        public string PriceComplexPrice
        {
            get { return _priceComplexPrice; }
            set
            {
                // Same guard as the cost: string equality, so repeating the same text raises no
                // notification.
                if (_priceComplexPrice == value) { return; }
                _priceComplexPrice = value;
                OnPropertyChanged("PriceComplexPrice");
            }
        }

        #endregion
    }
}
