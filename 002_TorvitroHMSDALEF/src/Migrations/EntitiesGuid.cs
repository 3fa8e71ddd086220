/*
 * Adds a non-nullable Guid column to five tables and indexes it on those five plus GuestInfoBase.
 * Down reverses this, dropping the indexes first and then the columns.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class EntitiesGuid : DbMigration
    {
        public override void Up()
        {
            // These columns must exist before the CreateIndex calls below can refer to them.
            AddColumn("dbo.CompanyProfile", "Guid", c => c.Guid(nullable: false));
            AddColumn("dbo.GroupBooking", "Guid", c => c.Guid(nullable: false));
            AddColumn("dbo.Reservation", "Guid", c => c.Guid(nullable: false));
            AddColumn("dbo.RepairRequest", "Guid", c => c.Guid(nullable: false));
            AddColumn("dbo.UserProfile", "Guid", c => c.Guid(nullable: false));
            CreateIndex("dbo.GroupBooking", "Guid");
            CreateIndex("dbo.Reservation", "Guid");
            CreateIndex("dbo.RepairRequest", "Guid");
            CreateIndex("dbo.UserProfile", "Guid");
            CreateIndex("dbo.CompanyProfile", "Guid");
            // Only an index is created for GuestInfoBase and no column is added, so that table
            // must already have a Guid column.
            CreateIndex("dbo.GuestInfoBase", "Guid");
        }
        
        public override void Down()
        {
            // Indexes go before columns because a column cannot be dropped while an index still
            // covers it.
            DropIndex("dbo.GuestInfoBase", new[] { "Guid" });
            DropIndex("dbo.CompanyProfile", new[] { "Guid" });
            DropIndex("dbo.UserProfile", new[] { "Guid" });
            DropIndex("dbo.RepairRequest", new[] { "Guid" });
            DropIndex("dbo.Reservation", new[] { "Guid" });
            DropIndex("dbo.GroupBooking", new[] { "Guid" });
            DropColumn("dbo.UserProfile", "Guid");
            DropColumn("dbo.RepairRequest", "Guid");
            DropColumn("dbo.Reservation", "Guid");
            DropColumn("dbo.GroupBooking", "Guid");
            DropColumn("dbo.CompanyProfile", "Guid");
        }
    }
}
