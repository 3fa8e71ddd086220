/*
 * Lists transaction type groups for administration. The base DictionaryListViewModel drives
 * loading, refreshing and saving, and calls these overrides for two things: wrapping each
 * TransactionTypeGroup in a TransactionTypeGroupAdminViewModel, and obtaining each server
 * operation. Every operation pairs a localized caption with a call to the async administration
 * service.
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
    public class TransactionTypeGroupListViewModel :
        DictionaryListViewModel<TransactionTypeGroupAdminViewModel, TransactionTypeGroup>
    {


        #region Fields

        /// <summary>
        /// Passed to every item view model built here and used for all three server operations.
        /// </summary>
        protected IAdministrationServiceAsync _adminService;

        /// <summary>
        /// Not used by the list itself; it is handed to each item view model.
        /// </summary>
        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        #endregion

        #region ctor
        public TransactionTypeGroupListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }
        #endregion



        /// <summary>
        /// Each item shares this list's Context and the same two services.
        /// </summary>
        protected override TransactionTypeGroupAdminViewModel BuildViewModel(TransactionTypeGroup model)
        {
            return new TransactionTypeGroupAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<TransactionTypeGroup>> RefreshAllTask()
        {
            // The service method is invoked every time this override runs, and the caption key
            // matches the override's name.
            return new Operation<List<TransactionTypeGroup>>(SimpleLocalizerMixin.Loc("RefreshAllTask"), _adminService.RefreshAllTransactionTypeGroupsAsync());
        }

        protected override Operation<List<TransactionTypeGroup>> GetAllTask()
        {
            // Loads the groups through GetAllTransactionTypeGroupsAsync, as opposed to the refresh
            // call above.
            return new Operation<List<TransactionTypeGroup>>(SimpleLocalizerMixin.Loc("GetAllTask"), _adminService.GetAllTransactionTypeGroupsAsync());
        }

        protected override Operation<List<TransactionTypeGroup>> SaveTask()
        {
            // Only models reported by GetChangedModels are sent to the server, not the whole list.
            return new Operation<List<TransactionTypeGroup>>(SimpleLocalizerMixin.Loc("SaveTask"), _adminService.SaveTransactionTypeGroupsAsync(GetChangedModels()));
        }


    }
}
