/*
 * Supplies the property dictionary list with its rows and its load, refresh and save steps. Each
 * Property model is wrapped in a PropertyAdminViewModel carrying this list's context and both
 * services. Each step is the matching administration service call, returned as an Operation with a
 * localized title.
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
    /// Property list editor: loading, refreshing and saving go through the administration service.
    /// </summary>
    public class PropertyListViewModel : DictionaryListViewModel<PropertyAdminViewModel, Property>
    {
        protected IAdministrationServiceAsync _adminService;
        protected IInfrastructureServiceAsync _infrastructureService;

        public PropertyListViewModel(IAdministrationServiceAsync adminService, IInfrastructureServiceAsync infrastructureService, ViewModelContext context,
            AdministrationModuleViewModel navigationManager)
            : base(navigationManager, context)
        {
            _adminService = adminService;
            _infrastructureService = infrastructureService;
        }

        protected override PropertyAdminViewModel BuildViewModel(Property model)
        {
            // Rows share the list's context and service instances, so a row works against the same
            // services as the list that built it.
            return new PropertyAdminViewModel(model, Context, _adminService, _infrastructureService);
        }

        protected override Operation<List<Property>> RefreshAllTask()
        {
            return new Operation<List<Property>>("RefreshAllTask".Loc(), _adminService.RefreshAllPropertiesAsync());
        }

        protected override Operation<List<Property>> GetAllTask()
        {
            return new Operation<List<Property>>("GetAllTask".Loc(), _adminService.GetAllPropertiesAsync());
        }

        protected override Operation<List<Property>> SaveTask()
        {
            // The changed models are copied into a list when this runs, so edits made after saving
            // starts are not in this request.
            return new Operation<List<Property>>("SaveTask".Loc(), _adminService.SavePropertiesAsync(GetChangedModels().ToList()));
        }
    }
}
