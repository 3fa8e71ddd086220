/*
 * Backs the administration list of open codes with the generic dictionary list base.
 * OpenCodeAdminViewModel is the row type: it extends the shared open code view model with the
 * administration service and the infrastructure service. OpenCodeListViewModel overrides the
 * base's hooks to build those rows and to produce the Operations that load, refresh and save the
 * open codes through the administration service. Each Operation carries a localized caption and a
 * task obtained from the service when the hook is called.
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
    /// Row view model for one open code in the admin list, with the administration service kept for
    /// use by the row.
    /// </summary>
    public class OpenCodeAdminViewModel : OpenCodeViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public OpenCodeAdminViewModel(Torvitro.HMS.Entities.Dictionaries.OpenCode model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            // Attaching the infrastructure service first means the UpdateModel call below already
            // runs with it in place.
            WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;

            UpdateModel(model);
        }
    }

    public partial class OpenCodeListViewModel : DictionaryListViewModel<OpenCodeAdminViewModel, OpenCode>
    {
        #region Sevices

        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        #endregion

        #region Constructor

        /// <summary>
        /// Keeps both services so every row built by BuildViewModel shares them; the module view
        /// model serves as the base's navigation manager.
        /// </summary>
        public OpenCodeListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        #endregion
    }

    public partial class OpenCodeListViewModel
    {
        #region Implementation

        #region Abstract implementation

        protected override OpenCodeAdminViewModel BuildViewModel(OpenCode model)
        {
            // Each model from a load, refresh or save is wrapped with the list's context and both
            // services.
            return new OpenCodeAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<OpenCode>> RefreshAllTask()
        {
            // The service is called immediately, and its task is paired with the localized caption
            // in the Operation.
            return new Operation<List<OpenCode>>(SimpleLocalizerMixin.Loc("RefreshAllTask"), _adminService.RefreshAllOpenCodesAsync(), false);
        }

        protected override Operation<List<OpenCode>> GetAllTask()
        {
            return new Operation<List<OpenCode>>(SimpleLocalizerMixin.Loc("GetAllTask"), _adminService.GetAllOpenCodesAsync(), false);
        }

        protected override Operation<List<OpenCode>> SaveTask()
        {
            // GetChangedModels is read now, so the save covers only the models changed before this
            // call.
            return new Operation<List<OpenCode>>(SimpleLocalizerMixin.Loc("SaveTask"), _adminService.SaveOpenCodesAsync(GetChangedModels()), false);
        }

        #endregion
        #endregion
    }
}
