/*
 * Migration that adds a nullable Notes text column with no length limit to dbo.GroupBooking. Down
 * drops the column and its contents.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class GroupBookingNotes : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.GroupBooking", "Notes", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.GroupBooking", "Notes");
        }
    }
}
