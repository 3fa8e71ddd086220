/*
 * Links guest profiles to a manual discount, an automatic discount and the user and date of the
 * last discount change. It then grants permissions 10203 and 80004 to every role and user already
 * holding 10000 and 80000 respectively. Down reverses the schema steps and deletes those grants.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GuestProfileDiscount : DbMigration
    {
        public override void Up()
        {
            // All four columns are nullable, so existing profiles stay valid with nulls and the
            // foreign keys added below accept them without any backfill.
            AddColumn("dbo.GuestProfile", "ManualDiscountId", c => c.Long());
            AddColumn("dbo.GuestProfile", "AutomaticDiscountId", c => c.Long());
            AddColumn("dbo.GuestProfile", "DiscountChangeUserId", c => c.Long());
            AddColumn("dbo.GuestProfile", "DiscountChangeDate", c => c.DateTime());
            CreateIndex("dbo.GuestProfile", "ManualDiscountId");
            CreateIndex("dbo.GuestProfile", "AutomaticDiscountId");
            CreateIndex("dbo.GuestProfile", "DiscountChangeUserId");
            // Both discount columns reference dict.Discount independently, so one profile can
            // point at two different discounts at once.
            AddForeignKey("dbo.GuestProfile", "ManualDiscountId", "dict.Discount", "Id");
            AddForeignKey("dbo.GuestProfile", "AutomaticDiscountId", "dict.Discount", "Id");
            AddForeignKey("dbo.GuestProfile", "DiscountChangeUserId", "security.User", "Id");

            // One row is inserted per matching source row, so a role holding 10000 twice gets two
            // 10203 rows. Only RoleId and PermissionId are written, while the user copies below
            // also carry PermissionStatus over.
            Sql("Insert Into [security].RolePermission(RoleId, PermissionId) Select rp.RoleId, 10203 From [security].RolePermission rp Where rp.PermissionId = 10000");
            Sql("Insert Into [security].UserPermission(UserId, PermissionId, PermissionStatus) Select up.UserId, 10203, up.PermissionStatus From [security].UserPermission up Where up.PermissionId = 10000");

            Sql("Insert Into [security].RolePermission(RoleId, PermissionId) Select rp.RoleId, 80004 From [security].RolePermission rp Where rp.PermissionId = 80000");
            Sql("Insert Into [security].UserPermission(UserId, PermissionId, PermissionStatus) Select up.UserId, 80004, up.PermissionStatus From [security].UserPermission up Where up.PermissionId = 80000");
        }

        public override void Down()
        {
            // Constraints go first, then indexes, then columns, the reverse of Up, since each step
            // depends on the one after it.
            DropForeignKey("dbo.GuestProfile", "DiscountChangeUserId", "security.User");
            DropForeignKey("dbo.GuestProfile", "AutomaticDiscountId", "dict.Discount");
            DropForeignKey("dbo.GuestProfile", "ManualDiscountId", "dict.Discount");
            DropIndex("dbo.GuestProfile", new[] { "DiscountChangeUserId" });
            DropIndex("dbo.GuestProfile", new[] { "AutomaticDiscountId" });
            DropIndex("dbo.GuestProfile", new[] { "ManualDiscountId" });
            DropColumn("dbo.GuestProfile", "DiscountChangeDate");
            DropColumn("dbo.GuestProfile", "DiscountChangeUserId");
            DropColumn("dbo.GuestProfile", "AutomaticDiscountId");
            DropColumn("dbo.GuestProfile", "ManualDiscountId");

            // These deletes remove every 10203 and 80004 row, not only the copies Up made, so
            // grants added later by other means go too.
            Sql("Delete rp From [security].RolePermission rp Where rp.PermissionId = 10203");
            Sql("Delete up From [security].UserPermission up Where up.PermissionId = 10203");

            Sql("Delete rp From [security].RolePermission rp Where rp.PermissionId = 80004");
            Sql("Delete up From [security].UserPermission up Where up.PermissionId = 80004");
        }
    }
}
