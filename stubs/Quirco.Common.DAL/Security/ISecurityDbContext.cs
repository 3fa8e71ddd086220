// Stand-in for the Quirco framework (Quirco.Common.DAL.EF.Security): the security sets a context provides.
using System.Data.Entity;
using Quirco.Common.Entities.Security;

namespace Quirco.Common.DAL.EF.Security
{
    public interface ISecurityDbContext
    {
        DbSet<User> Users { get; set; }
        DbSet<Role> Roles { get; set; }
        DbSet<UserRole> UserRoles { get; set; }
        DbSet<UserPermission> UserPermissions { get; set; }
        DbSet<RolePermission> RolePermissions { get; set; }
    }
}
