/*
 * Document type dictionary list for the administration module, specialising
 * DictionaryListViewModel for DocumentType. Refresh, get-all and save each hand back an Operation
 * around the matching document type method of the administration service, labelled via Loc().
 * Every DocumentType is wrapped by BuildViewModel in a DocumentTypeAdminViewModel that shares this
 * list's context and both services.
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
    public class DocumentTypeListViewModel : DictionaryListViewModel<DocumentTypeAdminViewModel, DocumentType>
    {
        #region fields

        protected IAdministrationServiceAsync _adminService;
        /// <summary>
        /// This class never calls it; it is only passed to each DocumentTypeAdminViewModel.
        /// </summary>
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        #endregion fields

        #region constructors

        /// <summary>
        /// The body stores the services; context and navigation manager go to the base.
        /// </summary>
        public DocumentTypeListViewModel(IAdministrationServiceAsync adminService,
            IInfrastructureServiceAsync infrastructureService,
            ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            this._adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        #endregion constructors

        /// <summary>
        /// Each call builds a fresh wrapper with the shared Context and stored services.
        /// </summary>
        protected override DocumentTypeAdminViewModel BuildViewModel(DocumentType model)
        {
            return new DocumentTypeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        #region async operations

        protected override Operation<List<DocumentType>> RefreshAllTask()
        {
            // RefreshAllDocumentTypesAsync is invoked as soon as this override is called.
            return new Operation<List<DocumentType>>("RefreshAllTask".Loc(), _adminService.RefreshAllDocumentTypesAsync());
        }

        protected override Operation<List<DocumentType>> GetAllTask()
        {
            return new Operation<List<DocumentType>>("GetAllTask".Loc(), _adminService.GetAllDocumentTypesAsync());
        }

        protected override Operation<List<DocumentType>> SaveTask()
        {
            // GetChangedModels() is evaluated before the save call, so what it reports at that
            // moment is what is sent.
            return new Operation<List<DocumentType>>("SaveTask".Loc(), _adminService.SaveDocumentTypesAsync(GetChangedModels()));
        }

        #endregion async operations
    }
}
