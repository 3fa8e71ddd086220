/*
 * Lists, loads and saves security roles through the asynchronous security admin service. It
 * overrides the base dictionary list's hooks to produce load, refresh and save operations and to
 * wrap each role entity in a RoleAdminViewModel. The navigation manager and context pass straight
 * to the base class; only the service is kept here.
 */
using Torvitro.HMS.BL.Contracts.Async;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Shared;
using Quirco.Common.Entities.Security;
using Quirco.Common.Entities;
using Quirco.Common.Infrastructure.Operations;
using Quirco.Common.Mvvm.Commands;
using Quirco.SimpleLocalizer;
using System.Collections.Generic;
using Quirco.Common.Mvvm.ViewModels;

namespace Torvitro.HMS.Desktop.AdministrationModule.Role
{
    public class RoleListViewModel : DictionaryListViewModel<RoleAdminViewModel, Quirco.Common.Entities.Security.Role>
    {
        private readonly ISecurityAdminServiceAsync _securityAdminService;

        public RoleListViewModel(AdministrationModuleViewModel navigationManager, ISecurityAdminServiceAsync securityAdminService, ViewModelContext context)
            : base(navigationManager, context)
        {
            _securityAdminService = securityAdminService;
        }

        protected override Operation<List<Quirco.Common.Entities.Security.Role>> GetAllTask()
        {
            // Loading and refreshing build the same operation from GetRolesAsync, with the same
            // localized caption and flag.
            return new Operation<List<Quirco.Common.Entities.Security.Role>>(SimpleLocalizerMixin.Loc("Loading the roles"), _securityAdminService.GetRolesAsync(), false);
        }

        protected override Operation<List<Quirco.Common.Entities.Security.Role>> SaveTask()
        {
            // Only the models that GetChangedModels reports are sent to SaveRolesAsync, not the
            // whole list.
            return new Operation<List<Quirco.Common.Entities.Security.Role>>("Saving the roles", _securityAdminService.SaveRolesAsync(GetChangedModels()));
        }

        protected override RoleAdminViewModel BuildViewModel(Quirco.Common.Entities.Security.Role model)
        {
            // Each role view model gets the context's dictionaries, so it can resolve related
            // lookup data.
            return new RoleAdminViewModel(model, Context.Dictionaries);
        }

        protected override Operation<List<Quirco.Common.Entities.Security.Role>> RefreshAllTask()
        {
            return new Operation<List<Quirco.Common.Entities.Security.Role>>(SimpleLocalizerMixin.Loc("Loading the roles"), _securityAdminService.GetRolesAsync(), false);
        }
    }
}
