// Stand-in for the Quirco framework (Quirco.Common): reads what the current user may do with an
// object from the permissions the server put on it; a permission not listed there is forbidden.
using Quirco.Common.Entities.Security;

namespace Quirco.Common.Entities.Permissions
{
    public static class HasPermissionsExtensions
    {
        public static PermissionEvaluationResult CheckPermission(this IHasPermissions entity, Permission permission)
        {
            PermissionEvaluationResult result;
            if (entity.Permissions == null || !entity.Permissions.TryGetValue(permission, out result))
                return PermissionEvaluationResult.Forbidden;
            return result;
        }
    }
}
