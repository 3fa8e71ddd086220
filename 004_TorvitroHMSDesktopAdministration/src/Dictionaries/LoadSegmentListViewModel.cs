/*
 * Lists load segments for administration on top of the generic dictionary list base.
 * LoadSegmentAdminViewModel wraps a single LoadSegment and adds the administration service to the
 * shared row view model. LoadSegmentListViewModel overrides the base's hooks: a factory that turns
 * each loaded model into such a row, plus Operations that fetch, refresh and save the whole set
 * through the administration service. The list passes its own context and service instances to
 * every row it builds.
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
    /// Row view model for one load segment in the admin list; it keeps the administration service
    /// alongside what the base row view model provides.
    /// </summary>
    public class LoadSegmentAdminViewModel : LoadSegmentViewModel
    {
        protected IAdministrationServiceAsync AdministrationService;

        public LoadSegmentAdminViewModel(Torvitro.HMS.Entities.Dictionaries.LoadSegment model, ViewModelContext context, IAdministrationServiceAsync administrationService, IInfrastructureServiceAsync infrastructureService)
            : base(model, context)
        {
            // The infrastructure service is attached before UpdateModel runs, so whatever
            // UpdateModel does already has that service available even though the base constructor
            // received the same model.
            WithInfrastructureService(infrastructureService);

            AdministrationService = administrationService;

            UpdateModel(model);
        }
    }

    public partial class LoadSegmentListViewModel : DictionaryListViewModel<LoadSegmentAdminViewModel, LoadSegment>
    {
        #region Sevices

        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;
        protected IModalDialogService _modalDialogService;

        #endregion

        #region Constructor

        /// <summary>
        /// Stores the services that BuildViewModel and the task methods use; the module view model
        /// becomes the base's navigation manager.
        /// </summary>
        public LoadSegmentListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context, AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        #endregion
    }

    public partial class LoadSegmentListViewModel
    {
        #region Implementation

        #region Abstract implementation

        protected override LoadSegmentAdminViewModel BuildViewModel(LoadSegment model)
        {
            // Gives each row the list's context and both services, so rows and list talk to the
            // same service instances.
            return new LoadSegmentAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<LoadSegment>> RefreshAllTask()
        {
            // The refresh and get variants differ only in the service method they call and in the
            // caption key passed to the localizer.
            return new Operation<List<LoadSegment>>(SimpleLocalizerMixin.Loc("RefreshAllTask"), _adminService.RefreshAllLoadSegmentsAsync(), false);
        }

        protected override Operation<List<LoadSegment>> GetAllTask()
        {
            return new Operation<List<LoadSegment>>(SimpleLocalizerMixin.Loc("GetAllTask"), _adminService.GetAllLoadSegmentsAsync(), false);
        }

        protected override Operation<List<LoadSegment>> SaveTask()
        {
            // Only the models reported as changed at the moment this method runs are sent to the
            // service.
            return new Operation<List<LoadSegment>>(SimpleLocalizerMixin.Loc("SaveTask"), _adminService.SaveLoadSegmentsAsync(GetChangedModels()), false);
        }

        #endregion
        #endregion
    }
}
