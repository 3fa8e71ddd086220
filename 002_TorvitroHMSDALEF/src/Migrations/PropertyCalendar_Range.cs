/*
 * Replaces the StartDate and EndDate columns of dbo.PropertyCalendar with Range_DateTimeFrom and
 * Range_DateTimeTo while keeping each row's dates. Both directions follow the same steps: add
 * nullable columns, copy values with raw SQL, make the columns required, then drop the old
 * columns.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;

    public partial class PropertyCalendar_Range : DbMigration
    {
        public override void Up()
        {
            // The new columns start nullable so they can be added to a table that already has
            // rows, before any values exist for them.
            AddColumn("dbo.PropertyCalendar", "Range_DateTimeFrom", c => c.DateTime());
            AddColumn("dbo.PropertyCalendar", "Range_DateTimeTo", c => c.DateTime());
            Sql("update dbo.PropertyCalendar set Range_DateTimeFrom=StartDate, Range_DateTimeTo=EndDate");
            // Making the columns required only works after the copy; any row whose StartDate or
            // EndDate was null would make this step fail.
            AlterColumn("dbo.PropertyCalendar", "Range_DateTimeFrom", c => c.DateTime(nullable: false));
            AlterColumn("dbo.PropertyCalendar", "Range_DateTimeTo", c => c.DateTime(nullable: false));
            // The index is dropped first because it covers StartDate and EndDate, and those
            // columns are dropped next.
            DropIndex("dbo.PropertyCalendar", "INX_PropertyCalendar_PropertyId_StartDate_EndDate_CreatedDate");
            DropColumn("dbo.PropertyCalendar", "StartDate");
            DropColumn("dbo.PropertyCalendar", "EndDate");
        }
        
        public override void Down()
        {
            AddColumn("dbo.PropertyCalendar", "EndDate", c => c.DateTime());
            AddColumn("dbo.PropertyCalendar", "StartDate", c => c.DateTime());
            Sql("update dbo.PropertyCalendar set StartDate=Range_DateTimeFrom, EndDate=Range_DateTimeTo");
            AlterColumn("dbo.PropertyCalendar", "EndDate", c => c.DateTime(nullable: false));
            AlterColumn("dbo.PropertyCalendar", "StartDate", c => c.DateTime(nullable: false));
            DropColumn("dbo.PropertyCalendar", "Range_DateTimeTo");
            DropColumn("dbo.PropertyCalendar", "Range_DateTimeFrom");
        }
    }
}
