/*
 * Lists transaction types for administration. DictionaryListViewModel runs loading, refreshing and
 * saving and calls these overrides, which wrap each TransactionType in a
 * TransactionTypeAdminViewModel and supply the server operations. Each operation combines a
 * localized caption with a call to the async administration service.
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
    public class TransactionTypeListViewModel :
        DictionaryListViewModel<TransactionTypeAdminViewModel, TransactionType>
    {


        #region Fields

        /// <summary>
        /// Shared with every item view model built here and used by all three operations.
        /// </summary>
        protected IAdministrationServiceAsync _adminService;

        /// <summary>
        /// Not used by the list itself; it is passed on to each item view model.
        /// </summary>
        protected IInfrastructureServiceAsync _infrastructureService;

        protected IModalDialogService _modalDialogService;

        #endregion

        #region ctor
        public TransactionTypeListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }
        #endregion



        /// <summary>
        /// Every item gets this list's Context and the same two services.
        /// </summary>
        protected override TransactionTypeAdminViewModel BuildViewModel(TransactionType model)
        {
            return new TransactionTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<TransactionType>> RefreshAllTask()
        {
            // The service method is invoked each time this override runs; the caption key is the
            // override's name.
            return new Operation<List<TransactionType>>(SimpleLocalizerMixin.Loc("RefreshAllTask"), _adminService.RefreshAllTransactionTypesAsync());
        }

        protected override Operation<List<TransactionType>> GetAllTask()
        {
            // Uses GetAllTransactionTypesAsync rather than the refresh call above.
            return new Operation<List<TransactionType>>(SimpleLocalizerMixin.Loc("GetAllTask"), _adminService.GetAllTransactionTypesAsync());
        }

        protected override Operation<List<TransactionType>> SaveTask()
        {
            // Sends only the models returned by GetChangedModels, not every item.
            return new Operation<List<TransactionType>>(SimpleLocalizerMixin.Loc("SaveTask"), _adminService.SaveTransactionTypesAsync(GetChangedModels()));
        }


    }
}
