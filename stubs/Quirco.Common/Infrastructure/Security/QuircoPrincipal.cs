// Stand-in for the Quirco framework (Quirco.Common): a signed-in user with its permissions. A
// permission is allowed when the user was granted it, or one of the user's roles grants it and the
// user has not had it revoked.
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Principal;
using Quirco.Common.Entities.Permissions;
using Quirco.Common.Entities.Security;

namespace Quirco.Common.Infrastructure.Security
{
    [DataContract]
    [KnownType(typeof(QuircoIdentity))]
    public class QuircoPrincipal : IPrincipal
    {
        public QuircoPrincipal()
        {
        }

        [DataMember]
        public User User { get; set; }

        [DataMember]
        public IIdentity Identity { get; set; }

        public virtual PermissionEvaluationResult CheckPermission(Permission permission)
        {
            if (permission == null || User == null)
                return PermissionEvaluationResult.Deny;
            var own = User.UserPermissions?
                .Where(p => p.PermissionId == permission.Id && string.IsNullOrEmpty(p.EntityType) && !p.EntityId.HasValue)
                .ToList();
            if (own != null && own.Any(p => p.PermissionStatus == PermissionStatus.Revoked))
                return PermissionEvaluationResult.Deny;
            if (own != null && own.Any(p => p.PermissionStatus == PermissionStatus.Granted))
                return PermissionEvaluationResult.Allow;
            var byRole = User.Roles != null && User.Roles
                .Where(ur => ur.Role != null && !ur.Role.IsDeleted && ur.Role.Permissions != null)
                .SelectMany(ur => ur.Role.Permissions)
                .Any(rp => rp.PermissionId == permission.Id && string.IsNullOrEmpty(rp.EntityType) && !rp.EntityId.HasValue);
            return byRole ? PermissionEvaluationResult.Allow : PermissionEvaluationResult.Deny;
        }

        public bool IsInRole(string role)
        {
            return User?.Roles != null && User.Roles.Any(ur => ur.Role != null && ur.Role.Name == role);
        }
    }
}
