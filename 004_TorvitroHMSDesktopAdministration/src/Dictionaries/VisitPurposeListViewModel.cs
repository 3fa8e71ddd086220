/*
 * Provides the administration list of visit purposes. VisitPurposeListViewModel loads, refreshes
 * and saves them through the administration service and wraps each entity in a
 * VisitPurposeAdminViewModel. The base DictionaryListViewModel calls BuildViewModel once per
 * loaded entity and runs the Operation returned by each task factory.
 */
using System.Collections.Generic;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.Common.Prism.Navigation;
using Quirco.SimpleLocalizer;
using static Quirco.SimpleLocalizer.SimpleLocalizerMixin;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class VisitPurposeAdminViewModel : VisitPurposeViewModel
    {
        #region Служебные

        protected IAdministrationServiceAsync AdministrationService;

        #endregion

        /// <summary>
        /// Attaches the infrastructure service and stores the administration service before
        /// UpdateModel runs, so both are already assigned when the model is pushed into the view
        /// model.
        /// </summary>
        public VisitPurposeAdminViewModel(VisitPurpose model, ViewModelContext context,
            IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }
    }

    public class VisitPurposeListViewModel : DictionaryListViewModel<VisitPurposeAdminViewModel, VisitPurpose>
    {
        #region Служебные

        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;
 

        #endregion
 

        public VisitPurposeListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }
 

        /// <summary>
        /// Passes the list's own context and both services down, so every row works with the same
        /// services that were given to the list.
        /// </summary>
        protected override VisitPurposeAdminViewModel BuildViewModel(VisitPurpose model)
        {
            return new VisitPurposeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        /// <summary>
        /// RefreshAllTask and GetAllTask each pair a localized title with a different service call;
        /// the base class chooses which of the two it runs.
        /// </summary>
        protected override Operation<List<VisitPurpose>> RefreshAllTask()
        {
            return
                new Operation<List<VisitPurpose>>(Loc("RefreshAllTask"), _adminService.RefreshAllVisitPurposesAsync());
        }

        protected override Operation<List<VisitPurpose>> GetAllTask()
        {
            return new Operation<List<VisitPurpose>>(Loc("GetAllTask"), _adminService.GetAllVisitPurposesAsync());
        }

        /// <summary>
        /// Only the models that GetChangedModels returns at the moment this is called are sent to
        /// the service.
        /// </summary>
        protected override Operation<List<VisitPurpose>> SaveTask()
        {
            return new Operation<List<VisitPurpose>>(Loc("SaveTask"),
                _adminService.SaveVisitPurposesAsync(GetChangedModels()));
        }
    }
}
