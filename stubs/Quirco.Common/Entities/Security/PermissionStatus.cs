// Stand-in for the Quirco framework (Quirco.Common): whether a user permission grants or revokes.
namespace Quirco.Common.Entities.Security
{
    public enum PermissionStatus
    {
        Grant = 0,
        Granted = Grant,
        Deny = 1,
        Revoked = Deny
    }
}
