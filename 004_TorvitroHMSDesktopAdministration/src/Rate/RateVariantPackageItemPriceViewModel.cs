/*
 * Wraps one package item price entity for display in the rate variant editor. Each read of Package
 * or PackageItem looks up the entity's PackageItemId among the items of all active packages in the
 * dictionary registry, and Price lazily wraps the stored amount and currency in a money view
 * model.
 */
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;

namespace Torvitro.HMS.Desktop.AdministrationModule.Rate
{
    public sealed class RateVariantPackageItemPriceViewModel : DictionariesAwareViewModel<RateVariantPackageItemPrice>
    {
        public RateVariantPackageItemPriceViewModel(RateVariantPackageItemPrice model, DictionaryRegistry dictionary)
            : base(dictionary)
        {
            UpdateModel(model);
        }

        private MoneyViewModel _price;

        public PackageViewModel Package
        {
            get
            {
                // The search runs again on every read. It yields null when no active package holds
                // the item, because ?. stops at the missing item.
                return Dictionaries.Package.GetAllActive().SelectMany(p => p.PackageItems)
                    .FirstOrDefault(p => p.Id == Model.PackageItemId)?.Package;
            }
        }

        public PackageItemViewModel PackageItem
        {
            get { return Dictionaries.Package.GetAllActive().SelectMany(p => p.PackageItems).FirstOrDefault(p => p.Id == Model.PackageItemId); }
        }

        public MoneyViewModel Price
        {
            // Created once from the entity's price and currency at first read, then reused.
            get { return _price ?? (_price = new MoneyViewModel(Dictionaries, Model.Price, Model.CurrencyId)); }
        }
    }
}
