// Stand-in for the Quirco framework (Quirco.Common): an object that carries what the current user
// may do with it, and names the permissions for adding, deleting and changing such objects.
using System.Collections.Generic;
using Quirco.Common.Entities.Security;

namespace Quirco.Common.Entities.Permissions
{
    public interface IHasPermissions
    {
        IDictionary<PermissionDto, PermissionEvaluationResult> Permissions { get; set; }

        Permission GetAddPermission();

        Permission GetDeletePermission();

        Permission GetModifyPermission();
    }
}
