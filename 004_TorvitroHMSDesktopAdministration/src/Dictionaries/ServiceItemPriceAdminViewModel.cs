/*
 * Edits a service price list. Every active, undeleted service variant becomes a row carrying the
 * cost and complex price from the model's matching price record. The visible collection shows
 * either only the priced rows or all rows, depending on the selected view mode. The full row list
 * is built once and cached, and the visible collection is refilled from it on model load and on
 * each mode change. Before saving, row costs are written back into Model.Prices by marking,
 * updating or adding records, and the model is then sent through the administration service.
 */
using System.Linq;
using System.Windows.Controls;
using Emoji.Wpf;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.AdministrationModule.Dictionaries.Price;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Collections;
using Quirco.Common.Mvvm.ViewModels.Attributes;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Quirco.Common.Infrastructure.Confirmations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class ServiceItemPriceAdminViewModel : ServiceItemPriceViewModel
    {
        /// <summary>
        /// Both view modes are shared static instances. SelectedViewMode recognises them by
        /// reference, and Filled is the default because it comes first in AvailableViewModes.
        /// </summary>
        public static readonly ServiceVariantsViewMode ViewModeFilled =
            new ServiceVariantsViewMode(
                ServiceVariantsViewMode.ViewMode.Filled, "\uf0ca", "Services in price".Loc());

        public static readonly ServiceVariantsViewMode ViewModeAll =
            new ServiceVariantsViewMode(
                ServiceVariantsViewMode.ViewMode.All, "\uf03a", "All services".Loc());

        private ObservableCollection<ServiceItemVariantPriceViewModel> _serviceItemVariants;
        private List<ServiceItemVariantPriceViewModel> _serviceItemVariantsSource;
        private List<ServiceVariantsViewMode> _viewModes;
        private ServiceVariantsViewMode _selectedViewMode;
        protected IAdministrationServiceAsync AdministrationService;

        /// <summary>
        /// Refills the visible rows with only the priced ones from the cached source. The source is
        /// not rebuilt here, so its costs stay as they were read on first access.
        /// </summary>
        protected override void OnModelLoaded(ServiceItemPrice model)
        {
            ServiceItemVariants.Clear();

            ServiceItemVariants.AddRange(
               ServiceItemVariantsSource.Where(s => s.PriceItemCost.HasValue)
            );
            base.OnModelLoaded(model);
        }

        /// <summary>
        /// Created on first use with the priced rows. Later refills go through Clear and AddRange,
        /// so bound views keep the same collection instance.
        /// </summary>
        public ObservableCollection<ServiceItemVariantPriceViewModel> ServiceItemVariants
        {
            get
            {
                return _serviceItemVariants ??
                       (_serviceItemVariants =
                           new ObservableCollection<ServiceItemVariantPriceViewModel>(
                               ServiceItemVariantsSource.Where(s => s.PriceItemCost.HasValue)));
            }
        }

        [UiAspect]
        public List<ServiceItemVariantPriceViewModel>
            ServiceItemVariantsSource
        {
            get
            {
                // Flattens active, undeleted service items into their undeleted variants. A
                // variant with no matching price record gets a null cost, and a null cost is what
                // marks a row as unpriced everywhere else.
                return _serviceItemVariantsSource ??
                       (_serviceItemVariantsSource =
                           (
                               from
                                   si in Context.Dictionaries.ServiceItem
                               where si.ServiceVariants?.Any() == true
                                     && si.IsActive
                                     && !si.DeletedDate.HasValue
                               from sv in si.ServiceVariants
                               where !sv.DeletedDate.HasValue
                               select new ServiceItemVariantPriceViewModel(sv)
                               {
                                   PriceItemCost =
                                    Model.Prices?.FirstOrDefault(r =>
                                    r.ServiceItemVariantId == sv.Id)?.Price,
                                   PriceComplexPrice =
                                    Model.Prices?.FirstOrDefault(r =>
                                    r.ServiceItemVariantId == sv.Id)?.ComplexPrice
                               }
                           )
                           .ToList());
            }
        }

        /// <summary>
        /// Syncs Model.Prices with the rows. Example: records exist for variants 1 and 2, and the
        /// priced visible rows are 2 and 3. Record 1 is flagged deleted, record 2 takes row 2's
        /// prices, and a new record is added for 3.
        /// </summary>
        private void ProcessPriceRecords()
        {
            if (Model.Prices == null)
                Model.Prices = new List<ServiceItemPriceRecord>();
            // This is a deferred query over the visible collection only, and it is re-evaluated in
            // each loop below. Rows hidden by the current view mode do not count.
            var selectedVariants = ServiceItemVariants.Where(v =>
                v.PriceItemCost.HasValue);
            foreach (var price in Model.Prices.Where(p =>
                !selectedVariants.Select(v => v.ServiceItemVariant.Id)
                    .Contains(p.ServiceItemVariantId)))
                price.IsDeleted = true;

            foreach (var price in Model.Prices.Where(p =>
                !p.IsDeleted))
            {
                // Not null here, because every record without a matching selected row was flagged
                // deleted just above.
                var variant = selectedVariants.FirstOrDefault(v =>
                    v.ServiceItemVariant.Id == price.ServiceItemVariantId);

                price.Price = variant.PriceItemCost.Value;
                price.ComplexPrice = variant.PriceComplexPrice;
                price.IsActive = true;
            }

            // Deleted records are excluded, so a variant whose only record is flagged deleted gets
            // a fresh record instead of reusing the old one.
            var processedVariantsIds =
            Model.Prices.Where(p =>
                !p.IsDeleted).Select(p => p.ServiceItemVariantId).Distinct();

            foreach (var variant in selectedVariants.Where(v
            => !processedVariantsIds.Contains(v.ServiceItemVariant.Id)))
                Model.Prices.Add(new ServiceItemPriceRecord
                {
                    ServiceItemPrice = Model,
                    ServiceItemVariantId =
                    variant.ServiceItemVariant.Id,
                    Price = variant.PriceItemCost.Value,
                    ComplexPrice = variant.PriceComplexPrice,
                    IsActive = true
                });          
        }

        [UiAspect]
        public List<ServiceVariantsViewMode> AvailableViewModes
        {
            get
            {
                return _viewModes ?? (_viewModes
                       = new List<ServiceVariantsViewMode>
                       {
                           ViewModeFilled,
                           ViewModeAll
                       });
            }
        }

        [UiAspect]
        [AffectedByProperties(nameof(AvailableViewModes))]
        public ServiceVariantsViewMode SelectedViewMode
        {
            get
            {
                // Defaults to the first available mode, Filled, when nothing has been set.
                return _selectedViewMode ?? (_selectedViewMode = AvailableViewModes.First());
            }

            set
            {
                // A value that is neither static mode skips the refill but is still stored and
                // announced.
                if (value == ViewModeFilled)
                {
                    ServiceItemVariants.Clear();

                    ServiceItemVariants.AddRange(
                       ServiceItemVariantsSource.Where(s => s.PriceItemCost.HasValue)
                    );
                }
                else if (value == ViewModeAll)
                {
                    ServiceItemVariants.Clear();

                    ServiceItemVariants.AddRange(
                       ServiceItemVariantsSource
                    );
                }

                _selectedViewMode = value;
                OnPropertyChanged("SelectedViewMode");
            }
        }

        protected override Operation<ServiceItemPrice> GetSaveOperation(
            NotificationContainer container)
        {
            // Must run before the operation is built, because Model is passed to the service call
            // in the next statement.
            ProcessPriceRecords();
            return new Operation<ServiceItemPrice>("Save changes".Loc(),
                AdministrationService.SaveServiceItemPriceAsync(entity: Model));
        }

        public ServiceItemPriceAdminViewModel(ServiceItemPrice model,
            ViewModelContext context, IAdministrationServiceAsync administrationService,
            IInfrastructureServiceAsync infrastructureService) : base(
            model, context)
        {
            WithInfrastructureService(infrastructureService);
            this.AdministrationService = administrationService;
            // UpdateModel is called last, once the infrastructure and administration services are
            // both in place.
            this.UpdateModel(model);
        }
    }
}
