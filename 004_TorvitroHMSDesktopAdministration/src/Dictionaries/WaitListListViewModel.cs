/*
 * Provides the administration list of wait lists, built the same way as the other dictionary
 * lists. WaitListListViewModel gets, refreshes and saves the entities through the administration
 * service. It wraps each entity in a WaitListAdminViewModel, which BuildViewModel creates for
 * every row the base list loads.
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
    public class WaitListAdminViewModel : WaitListViewModel
    {
        #region Служебные

        protected IAdministrationServiceAsync AdministrationService;

        #endregion

        /// <summary>
        /// The services are assigned first and UpdateModel is called last, so the model is applied
        /// only after both services are in place.
        /// </summary>
        public WaitListAdminViewModel(WaitList model, ViewModelContext context,
            IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            WithInfrastructureService(infrastructureService);
            AdministrationService = administrationService;
            UpdateModel(model);
        }
    }

    public class WaitListListViewModel : DictionaryListViewModel<WaitListAdminViewModel, WaitList>
    {
        #region Служебные

        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;
 

        #endregion
 

        public WaitListListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }
 

        /// <summary>
        /// Every row is given the list's context and the same two services that the list received
        /// in its constructor.
        /// </summary>
        protected override WaitListAdminViewModel BuildViewModel(WaitList model)
        {
            return new WaitListAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        /// <summary>
        /// The refresh and get variants differ only in the administration service method they call;
        /// each is wrapped in an Operation with a localized title.
        /// </summary>
        protected override Operation<List<WaitList>> RefreshAllTask()
        {
            return
                new Operation<List<WaitList>>(Loc("RefreshAllTask"), _adminService.RefreshAllWaitListsAsync());
        }

        protected override Operation<List<WaitList>> GetAllTask()
        {
            return new Operation<List<WaitList>>(Loc("GetAllTask"), _adminService.GetAllWaitListsAsync());
        }

        /// <summary>
        /// Sends just the changed models, taken from GetChangedModels when the operation is
        /// created.
        /// </summary>
        protected override Operation<List<WaitList>> SaveTask()
        {
            return new Operation<List<WaitList>>(Loc("SaveTask"),
                _adminService.SaveWaitListsAsync(GetChangedModels()));
        }
    }
}
