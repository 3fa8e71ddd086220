/*
 * Credit card type dictionary list for the administration module, specialising
 * DictionaryListViewModel for CreditCardType. Its task overrides map refresh, load and save onto
 * the credit card type methods of the administration service, each wrapped in an Operation with a
 * label produced by Loc(). Each row becomes a CreditCardTypeAdminViewModel through BuildViewModel,
 * sharing this list's context and services.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Dialogs;
using Quirco.SimpleLocalizer;
using System.Collections.Generic;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    public class CreditCardTypeListViewModel : DictionaryListViewModel<CreditCardTypeAdminViewModel, CreditCardType>
    {
        #region fields

        /// <summary>
        /// Called by every task override and passed to each row view model.
        /// </summary>
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        #endregion fields

        #region constructors

        public CreditCardTypeListViewModel(IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService,
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            // Only the two services are stored here; no data is requested by this constructor
            // body.
            this._adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        #endregion constructors

        /// <summary>
        /// Each call returns a new CreditCardTypeAdminViewModel; no earlier instance is reused.
        /// </summary>
        protected override CreditCardTypeAdminViewModel BuildViewModel(CreditCardType model)
        {
            return new CreditCardTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        #region async operations

        protected override Operation<List<CreditCardType>> RefreshAllTask()
        {
            // RefreshAllCreditCardTypesAsync is invoked immediately when this override is called.
            return new Operation<List<CreditCardType>>("RefreshAllTask".Loc(), _adminService.RefreshAllCreditCardTypesAsync());
        }

        protected override Operation<List<CreditCardType>> GetAllTask()
        {
            return new Operation<List<CreditCardType>>("GetAllTask".Loc(), _adminService.GetAllCreditCardTypesAsync());
        }

        protected override Operation<List<CreditCardType>> SaveTask()
        {
            // GetChangedModels() runs before SaveCreditCardTypesAsync, so its result at that
            // moment is what gets saved.
            return new Operation<List<CreditCardType>>("SaveTask".Loc(), _adminService.SaveCreditCardTypesAsync(GetChangedModels()));
        }

        #endregion async operations
    }
}
