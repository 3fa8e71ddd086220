/*
 * Supports administering points of sale through the generic dictionary list base.
 * PointOfSaleAdminViewModel wraps a single PointOfSale for the list and adds the administration
 * service to the shared row view model. PointOfSaleListViewModel overrides the base's hooks with a
 * row factory and with Operations that get, refresh and save the records through the
 * administration service. The list passes its context and service instances to each row it builds,
 * so rows and list share those dependencies.
 */
using Emoji.Wpf;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Entities.Security;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.Common.Prism.Navigation.Base;
using Quirco.SimpleLocalizer;
using System.Collections.Generic;
using System.Windows.Controls.Primitives;
using Telerik.Windows.Controls;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Row view model for one point of sale in the admin list, holding the administration service
    /// next to what the base row offers.
    /// </summary>
    public class PointOfSaleAdminViewModel : PointOfSaleViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public PointOfSaleAdminViewModel(Torvitro.HMS.Entities.Dictionaries.PointOfSale model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            // The infrastructure service is attached before UpdateModel is called, so that step
            // already sees the service even though the base constructor received the same model.
            WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;

            UpdateModel(model);
        }
    }

    public partial class PointOfSaleListViewModel : DictionaryListViewModel<PointOfSaleAdminViewModel, PointOfSale>
    {
        #region Sevices

        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the services that the row factory and task methods rely on; the module view model
        /// is given to the base as its navigation manager.
        /// </summary>
        public PointOfSaleListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        #endregion
    }

    public partial class PointOfSaleListViewModel
    {
        #region Implementation

        #region Abstract implementation

        protected override PointOfSaleAdminViewModel BuildViewModel(PointOfSale model)
        {
            // Builds one row per model with the shared context and both services.
            return new PointOfSaleAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<PointOfSale>> RefreshAllTask()
        {
            // The refresh call is made immediately; the Operation receives its task together with
            // the localized caption.
            return new Operation<List<PointOfSale>>(SimpleLocalizerMixin.Loc("RefreshAllTask"), _adminService.RefreshAllPointOfSalesAsync(), false);
        }

        protected override Operation<List<PointOfSale>> GetAllTask()
        {
            return new Operation<List<PointOfSale>>(SimpleLocalizerMixin.Loc("GetAllTask"), _adminService.GetAllPointOfSalesAsync(), false);
        }

        protected override Operation<List<PointOfSale>> SaveTask()
        {
            // Only the models that GetChangedModels reports when this runs are passed to the
            // service for saving.
            return new Operation<List<PointOfSale>>(SimpleLocalizerMixin.Loc("SaveTask"), _adminService.SavePointOfSalesAsync(GetChangedModels()), false);
        }

        #endregion
        #endregion
    }
}
