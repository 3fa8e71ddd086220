/*
 * Adds an optional entity scope to role and user permission rows, made of a type name of up to 200
 * characters and an id. It also grants permission 90001 to every role and user holding 90000.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class ReportPermissions : DbMigration
    {
        public override void Up()
        {
            // Both columns allow null, so existing permission rows remain unscoped.
            AddColumn("security.RolePermission", "EntityType", c => c.String(maxLength: 200));
            AddColumn("security.RolePermission", "EntityId", c => c.Long());
            AddColumn("security.UserPermission", "EntityType", c => c.String(maxLength: 200));
            AddColumn("security.UserPermission", "EntityId", c => c.Long());

            // The copied rows leave EntityType and EntityId null, so each new 90001 grant is
            // unscoped. User copies keep the source row's PermissionStatus.
            Sql("Insert Into [security].RolePermission(RoleId, PermissionId) Select rp.RoleId, 90001 From [security].RolePermission rp Where rp.PermissionId = 90000");
            Sql("Insert Into [security].UserPermission(UserId, PermissionId, PermissionStatus) Select up.UserId, 90001, up.PermissionStatus From [security].UserPermission up Where up.PermissionId = 90000 ");
        }
        
        public override void Down()
        {
            // All 90001 rows, including the copies made in Up, are removed, and this must run before
            // the entity columns are dropped.
            Sql("Delete rp From [security].RolePermission rp Where rp.PermissionId = 90001");
            Sql("Delete up From [security].UserPermission up Where up.PermissionId = 90001");

            // Any entity scope stored on the remaining permission rows is lost here.
            DropColumn("security.UserPermission", "EntityId");
            DropColumn("security.UserPermission", "EntityType");
            DropColumn("security.RolePermission", "EntityId");
            DropColumn("security.RolePermission", "EntityType");
        }
    }
}
