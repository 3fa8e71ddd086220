// Stand-in for the Quirco common library: the framework's own permissions for managing security
// (ids below the product's, which start at 10000).
namespace Quirco.Common.Entities.Security
{
    public static class SecurityPermission
    {
        public static readonly Permission Security_Role_Manage = new Permission(1, "Security_Role_Manage", "Roles - Manage", "Security");
    }
}
