/*
 * Presents a security Role and splits its RolePermission rows into two views. General permissions
 * are rows with neither an entity type nor an entity id, resolved against the shared permission
 * dictionary. Report grants are rows for the report-view permission that are scoped to one
 * specific Report entity. RolePermissions returns every row unfiltered.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels.Base;
using Torvitro.HMS.Desktop.Infrastructure.ViewModels;
using Torvitro.HMS.Entities.Security;
using Quirco.Common.Entities;
using Quirco.Common.Entities.Security;

namespace Torvitro.HMS.Desktop.Infrastructure.Dictionaries.ViewModels
{
    public class RoleViewModel : DictionarySimpleEntityViewModel<Role>, IHasDisplayName
    {
        string IHasDisplayName.DisplayName => Model.Name;

        public IEnumerable<PermissionViewModel> Permissions
        {
            get
            {
                // Join yields one item per matching pair in the dictionary's order. Rows whose
                // PermissionId is absent from the dictionary are dropped, and a duplicated row
                // yields the same permission twice.
                return Dictionaries.Permissions.Join(Model.Permissions.Where(p => string.IsNullOrEmpty(p.EntityType) && !p.EntityId.HasValue),
                                                     p => p.Id,
                                                     rp => rp.PermissionId,
                                                     (p, rp) => p);
            }
        }

        public IEnumerable<RolePermission> ReportPermissions
        {
            get
            {
                return Model.Permissions.Where(p => p.PermissionId == TorvitroPermission.Reporting_Module_ReportCanView.Id &&
                                                      p.EntityType == typeof(Entities.Dictionaries.Report).FullName &&
                                                      p.EntityId.HasValue);
            }
        }

        public IEnumerable<RolePermission> RolePermissions => Model.Permissions;

        /// <summary>
        /// Browsable(false) keeps this value out of component-model property listings such as
        /// property grids.
        /// </summary>
        [Browsable(false)]
        public System.DateTime? DeletedDate => Model.DeletedDate;

        public RoleViewModel(Role model, ViewModelContext context) : base(model, context)
        {
            UpdateModel(model);
        }
    }
}
