/*
 * Shows one price-list row, which holds a price for a service item variant. The service item and
 * variant names are resolved through the dictionary registry. The variant is found by searching
 * the service items for one that owns ServiceItemVariantId, and it is cached once found. The money
 * view uses that variant's currency, while ItemCost, ComplexPrice and IsActive edit the entity
 * directly.
 */
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Torvitro.HMS.Entities.Store;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class ServiceItemPriceRecordViewModel : ContextAwareViewModel<ServiceItemPriceRecord>
    {
        #region Private fields
        /// <summary>
        /// Cache for the resolved variant; it stays null while no match has been found.
        /// </summary>
        private ServiceItemVariantViewModel _serviceItemVariant;

        private MoneyViewModel _price;
        #endregion

        #region Constructor

        public ServiceItemPriceRecordViewModel(ServiceItemPriceRecord model, ViewModelContext context)
            : base(context)
        {
            UpdateModel(model);
        }

        #endregion

        public long Id => Model.Id;

        public long ServiceItemPriceId => Model.ServiceItemPriceId;

        public long ServiceItemVariantId => Model.ServiceItemVariantId;

        public ServiceItemVariantViewModel ServiceItemVariant
        {
            get
            {
                // FirstOrDefault picks the first service item that owns a variant with this id,
                // and First then takes that variant from it. If no item matches, the result is
                // null, and because null is not cached the search runs again on the next read.
                return _serviceItemVariant ??
                (_serviceItemVariant = Dictionaries.ServiceItem.FirstOrDefault(si =>
                        si.ServiceVariants.Any(siv => siv.Id == Model.ServiceItemVariantId))
                    ?.ServiceVariants.First(sv => sv.Id == Model.ServiceItemVariantId));
            } 
        }
        /// <summary>Название источника цены</summary>
        public string ServiceItemName => ServiceItemVariant?.ServiceItem?.Name;

        /// <summary>Вариант</summary>
        public string ServiceItemVariantName => ServiceItemVariant?.Name;

        /// <summary>
        /// Created on first read from Model.Price and the variant's currency id as they are at that
        /// moment, then kept. Later ItemCost changes do not rebuild it.
        /// </summary>
        public MoneyViewModel Price => _price ?? (_price = new MoneyViewModel(Dictionaries, Model.Price, ServiceItemVariant?.Currency?.Id));

        public decimal ItemCost
        {
            get { return Model.Price; }
            set
            {
                Model.Price = value;
                OnPropertyChanged(() => ItemCost);
            }
        }

        /// <summary>Сложная цена</summary>
        public string ComplexPrice
        {
            get { return Model.ComplexPrice; }
            set
            {
                // Unchanged text returns early, so no write and no notification happen.
                if (Model.ComplexPrice == value)                
                    return;

                Model.ComplexPrice = value;
                OnPropertyChanged(() => ComplexPrice);
            }
        }

        /// <summary>Активно</summary>
        public bool IsActive
        {
            get { return Model.IsActive; }
            set
            {
                if (Model.IsActive == value)                
                    return;
                
                Model.IsActive = value;
                OnPropertyChanged(() => IsActive);
            }
        }
    }
}
