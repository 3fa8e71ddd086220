/*
 * Lists visa types for administration. DictionaryListViewModel handles loading, refreshing and
 * saving and calls these overrides to wrap each VisaType in a VisaTypeAdminViewModel and to get
 * each server operation. Every operation joins a localized caption to an async administration
 * service call.
 */
using System.Collections.Generic;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels;
using Torvitro.HMS.Desktop.Infrastructure.Modules;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm;
using Quirco.Common.Mvvm.ViewModels;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class VisaTypeListViewModel :
        DictionaryListViewModel<VisaTypeAdminViewModel, VisaType>
    {


        #region Fields

        /// <summary>
        /// Given to every item view model built here and used for all three operations.
        /// </summary>
        protected IAdministrationServiceAsync _adminService;

        /// <summary>
        /// Not used by the list itself; it is forwarded to each item view model.
        /// </summary>
        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        #endregion

        #region ctor
        public VisaTypeListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }
        #endregion



        /// <summary>
        /// Items share this list's Context and the same two services.
        /// </summary>
        protected override VisaTypeAdminViewModel BuildViewModel(VisaType model)
        {
            return new VisaTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<VisaType>> RefreshAllTask()
        {
            // Invokes the service method on every call; the caption key is the override's name.
            return new Operation<List<VisaType>>(SimpleLocalizerMixin.Loc("RefreshAllTask"), _adminService.RefreshAllVisaTypesAsync());
        }

        protected override Operation<List<VisaType>> GetAllTask()
        {
            // Goes through GetAllVisaTypesAsync instead of the refresh call above.
            return new Operation<List<VisaType>>(SimpleLocalizerMixin.Loc("GetAllTask"), _adminService.GetAllVisaTypesAsync());
        }

        protected override Operation<List<VisaType>> SaveTask()
        {
            // Only models from GetChangedModels are sent, not the whole list.
            return new Operation<List<VisaType>>(SimpleLocalizerMixin.Loc("SaveTask"), _adminService.SaveVisaTypesAsync(GetChangedModels()));
        }


    }
}
