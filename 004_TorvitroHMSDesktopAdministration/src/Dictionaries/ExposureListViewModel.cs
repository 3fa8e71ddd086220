/*
 * Gives the Exposure dictionary list its item view models and the three service operations the
 * base list runs to load, refresh and save records. Each operation wraps a call to the
 * administration service in an Operation with a localized title. Each record becomes an
 * ExposureAdminViewModel that shares this list's context and both services.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;


namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class ExposureListViewModel : DictionaryListViewModel<ExposureAdminViewModel, Exposure>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        #region Constructor(s)

        public ExposureListViewModel(
            IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService, 
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        #endregion

        #region Overrides of DictionaryListViewModel<ExposureAdminViewModel, Exposure>

        /// <summary>
        /// Each item gets the same context and service instances as the list, so a row talks to the
        /// same services as its list.
        /// </summary>
        protected override ExposureAdminViewModel BuildViewModel(Exposure model)
        {
            return
                new ExposureAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        /// <summary>
        /// The service call starts as soon as this method runs, since its task is an argument; the
        /// Operation only wraps the task it returns.
        /// </summary>
        protected override Operation<List<Exposure>> RefreshAllTask()
        {
            return new Operation<List<Exposure>>(
                "RefreshAllTask".Loc(), _adminService.RefreshAllExposuresAsync());
        }

        /// <summary>
        /// Works like the refresh operation but calls the service's get-all method.
        /// </summary>
        protected override Operation<List<Exposure>> GetAllTask()
        {
            return new Operation<List<Exposure>>(
                "GetAllTask".Loc(), _adminService.GetAllExposuresAsync());
        }

        /// <summary>
        /// ToList fixes the set of changed models when the save is built; if GetChangedModels
        /// yields nothing, an empty list is sent.
        /// </summary>
        protected override Operation<List<Exposure>> SaveTask()
        {
            return new Operation<List<Exposure>>(
                "SaveTask".Loc(),
                _adminService.SaveExposuresAsync(GetChangedModels().ToList()));
        }
        #endregion
    }
}
