// Stand-in for the Quirco common library: permission checks against a principal, the signed-in
// one when none is given.
using System.Security.Principal;
using System.Threading;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Entities.Security;

namespace Quirco.Common.Infrastructure.Security
{
    public static class SecurityContextExtension
    {
        public static PermissionEvaluationResult CheckPermission(Permission permission, IPrincipal principal)
        {
            var quircoPrincipal = (principal ?? Thread.CurrentPrincipal) as QuircoPrincipal;
            return quircoPrincipal?.CheckPermission(permission) ?? PermissionEvaluationResult.Deny;
        }

        public static bool IsPermissionAllowed(this Permission permission, IPrincipal principal = null)
        {
            return CheckPermission(permission, principal) == PermissionEvaluationResult.Allow;
        }
    }
}
