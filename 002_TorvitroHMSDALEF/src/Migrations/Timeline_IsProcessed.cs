/*
 * Adds and removes a required IsProcessed flag on dbo.ReservationTimeline.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Timeline_IsProcessed : DbMigration
    {
        public override void Up()
        {
            // Default false fills existing rows, which a non-null column needs when added.
            AddColumn("dbo.ReservationTimeline", "IsProcessed", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.ReservationTimeline", "IsProcessed");
        }
    }
}
