/*
 * Adds an optional decimal commission limit to reservation timelines, with 18 digits, 2 of them
 * after the point; Down drops it.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Resources;

    public sealed partial class TimelineComissionLimit : DbMigration
    {
        public override void Up()
        {
            // The column is nullable, so existing timelines are left with no limit.
            AddColumn("dbo.ReservationTimeline", "ComissionLimit", c => c.Decimal(precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ReservationTimeline", "ComissionLimit");
        }
    }
}
