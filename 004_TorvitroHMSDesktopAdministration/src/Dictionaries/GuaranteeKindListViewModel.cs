/*
 * Fits the generic dictionary list to guarantee kinds. Each loaded GuaranteeKind is wrapped in a
 * GuaranteeKindAdminViewModel, and each of the three list operations is backed by one call on the
 * administration service.
 */
using System.Collections.Generic;
using System.Linq;
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Dictionaries;
using Quirco.Common.Infrastructure.Operations;
using Quirco.SimpleLocalizer;

namespace Torvitro.HMS.Desktop.AdministrationModule.Dictionaries
{
    /// <summary>
    /// Guarantee type list editor: loading, refreshing and saving go through the administration service.
    /// </summary>
    public class GuaranteeKindListViewModel : DictionaryListViewModel<GuaranteeKindAdminViewModel, GuaranteeKind>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        /// <summary>
        /// The caller supplies both services; the base gets only the module view model and the
        /// context.
        /// </summary>
        public GuaranteeKindListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override GuaranteeKindAdminViewModel BuildViewModel(GuaranteeKind model)
        {
            // Every row receives the shared Context and both services from this list.
            return new GuaranteeKindAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<GuaranteeKind>> RefreshAllTask()
        {
            return new Operation<List<GuaranteeKind>>("RefreshAllTask".Loc(), _adminService.RefreshAllGuaranteeKindsAsync());
        }

        protected override Operation<List<GuaranteeKind>> GetAllTask()
        {
            // GetAllTask and RefreshAllTask call different service methods. Each operation's title
            // comes from its key string via Loc(), not from the entity type, and the other
            // dictionary lists here use the same keys.
            return new Operation<List<GuaranteeKind>>("GetAllTask".Loc(), _adminService.GetAllGuaranteeKindsAsync());
        }

        protected override Operation<List<GuaranteeKind>> SaveTask()
        {
            // Only entities returned by GetChangedModels are sent, collected into a list at the
            // moment the operation is built.
            return new Operation<List<GuaranteeKind>>("SaveTask".Loc(), _adminService.SaveGuaranteeKindsAsync(GetChangedModels().ToList()));
        }
    }
}
