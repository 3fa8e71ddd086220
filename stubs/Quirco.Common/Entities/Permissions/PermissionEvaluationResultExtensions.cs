// Stand-in for the Quirco framework (Quirco.Common): reading the outcome of a permission check.
namespace Quirco.Common.Entities.Permissions
{
    public static class PermissionEvaluationResultExtensions
    {
        /// <summary>
        /// True when the check allowed the permission.
        /// </summary>
        public static bool IsGranted(this PermissionEvaluationResult result)
        {
            return result == PermissionEvaluationResult.Allow;
        }
    }
}
