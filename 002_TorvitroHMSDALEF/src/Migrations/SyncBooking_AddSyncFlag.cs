/*
 * Adds a non-nullable SyncWithGroupBooking flag to shared bookings and turns it on for those
 * already bound to a quota item.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class SyncBooking_AddSyncFlag : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.SharedBooking", "SyncWithGroupBooking", c => c.Boolean(nullable: false));
            // Relies on the QuotaItemId column added by QuotaItem_ReservationBinding; rows with
            // null QuotaItemId are left untouched.
            Sql("update dbo.SharedBooking set SyncWithGroupBooking = 1 where QuotaItemId is not null");
        }
        
        public override void Down()
        {
            DropColumn("dbo.SharedBooking", "SyncWithGroupBooking");
        }
    }
}
