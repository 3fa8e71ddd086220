/*
 * Turns soft deletion of role and user permissions into hard deletion: rows marked deleted are
 * removed, then the DeletedDate columns are dropped.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SecurityEntityModification : DbMigration
    {
        public override void Up()
        {
            // These deletes must run before the drops, or rows marked deleted would survive
            // without their marker and become indistinguishable from the rest.
            Sql("Delete rp From [security].RolePermission rp Where rp.DeletedDate Is Not Null");
            Sql("Delete up From [security].UserPermission up Where up.DeletedDate Is Not Null");

            DropColumn("security.RolePermission", "DeletedDate");
            DropColumn("security.UserPermission", "DeletedDate");
        }
        
        public override void Down()
        {
            // The columns return empty, so rows removed in Up are not restored.
            AddColumn("security.UserPermission", "DeletedDate", c => c.DateTime());
            AddColumn("security.RolePermission", "DeletedDate", c => c.DateTime());
        }
    }
}
