/*
 * Grants new permissions by copying existing grants: each Insert-Select duplicates every role and
 * user row of a source permission under a new permission ID, and the last pair grants 12001 to all
 * roles and users not marked deleted.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class TorvitroTheBoxPermissions : DbMigration
    {
        public override void Up()
        {
			// For each permission, role grants are copied before user grants; user rows keep the
			// source row's PermissionStatus, so a user holding 10003 with some status gets 10200
			// with that same status.
			Sql(@"Insert Into [security].RolePermission(RoleId, PermissionId) Select rp.RoleId, 10200 From [security].RolePermission rp Where rp.PermissionId = 10003");
			Sql(@"Insert Into [security].UserPermission(UserId, PermissionId, PermissionStatus) Select up.UserId, 10200, up.PermissionStatus From [security].UserPermission up Where up.PermissionId = 10003 ");

			// Permission 10000 is copied twice, so a role or user holding it ends up with both
			// 10201 and 10202.
			Sql(@"Insert Into [security].RolePermission(RoleId, PermissionId) Select rp.RoleId, 10201 From [security].RolePermission rp Where rp.PermissionId = 10000");
			Sql(@"Insert Into [security].UserPermission(UserId, PermissionId, PermissionStatus) Select up.UserId, 10201, up.PermissionStatus From [security].UserPermission up Where up.PermissionId = 10000 ");

			Sql(@"Insert Into [security].RolePermission(RoleId, PermissionId) Select rp.RoleId, 10202 From [security].RolePermission rp Where rp.PermissionId = 10000");
			Sql(@"Insert Into [security].UserPermission(UserId, PermissionId, PermissionStatus) Select up.UserId, 10202, up.PermissionStatus From [security].UserPermission up Where up.PermissionId = 10000 ");

			// In the same way, holders of 80000 gain both 80002 and 80003.
			Sql(@"Insert Into [security].RolePermission(RoleId, PermissionId) Select rp.RoleId, 80002 From [security].RolePermission rp Where rp.PermissionId = 80000");
			Sql(@"Insert Into [security].UserPermission(UserId, PermissionId, PermissionStatus) Select up.UserId, 80002, up.PermissionStatus From [security].UserPermission up Where up.PermissionId = 80000 ");

			Sql(@"Insert Into [security].RolePermission(RoleId, PermissionId) Select rp.RoleId, 80003 From [security].RolePermission rp Where rp.PermissionId = 80000");
			Sql(@"Insert Into [security].UserPermission(UserId, PermissionId, PermissionStatus) Select up.UserId, 80003, up.PermissionStatus From [security].UserPermission up Where up.PermissionId = 80000 ");

			Sql(@"Insert Into [security].RolePermission(RoleId, PermissionId) Select r.Id, 12001 From [security].Role r Where r.DeletedDate is Null");
			// Each non-deleted user gets 12001 with PermissionStatus 0, whatever permissions it
			// already holds.
			Sql(@"Insert Into [security].UserPermission(UserId, PermissionId, PermissionStatus) Select u.Id, 12001, 0  From [security].[User] u Where u.DeletedDate is Null");
        }
        
        public override void Down()
        {
        }
    }
}
