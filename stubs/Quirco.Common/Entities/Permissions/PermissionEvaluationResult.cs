// Stand-in for the Quirco framework (Quirco.Common): the outcome of a permission check. The code
// uses several names for the same outcome; they are aliases of one value.
namespace Quirco.Common.Entities.Permissions
{
    public enum PermissionEvaluationResult
    {
        /// <summary>Nothing decided the permission.</summary>
        Undefined = 0,

        Allow = 1,
        Allowed = Allow,
        Accepted = Allow,
        Grant = Allow,
        Granted = Allow,
        Permit = Allow,
        True = Allow,

        Deny = 2,
        Forbidden = Deny
    }
}
