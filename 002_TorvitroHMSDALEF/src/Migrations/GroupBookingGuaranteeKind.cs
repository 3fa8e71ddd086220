/*
 * Links group bookings to the dict.GuaranteeKind lookup through an optional indexed foreign key
 * column, and rolling back removes them in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class GroupBookingGuaranteeKind : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.GroupBooking", "GuaranteeKindId", c => c.Long());
            CreateIndex("dbo.GroupBooking", "GuaranteeKindId");
            AddForeignKey("dbo.GroupBooking", "GuaranteeKindId", "dict.GuaranteeKind", "Id");
        }
        
        public override void Down()
        {
            // The constraint goes first, because the column cannot be dropped while the key still
            // references it.
            DropForeignKey("dbo.GroupBooking", "GuaranteeKindId", "dict.GuaranteeKind");
            DropIndex("dbo.GroupBooking", new[] { "GuaranteeKindId" });
            DropColumn("dbo.GroupBooking", "GuaranteeKindId");
        }
    }
}
