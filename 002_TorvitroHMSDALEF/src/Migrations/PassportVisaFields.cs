/*
 * Adds passport and visa detail columns to DocumentData and VisaData; Down removes the same five
 * columns.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class PassportVisaFields : DbMigration
    {
        public override void Up()
        {
            // None of these columns sets nullable: false, so existing rows simply get nulls in
            // them.
            AddColumn("dbo.DocumentData", "DocumentSeries", c => c.String());
            AddColumn("dbo.VisaData", "VisaSeries", c => c.String());
            AddColumn("dbo.VisaData", "CrossBoardPassDate", c => c.DateTime());
            AddColumn("dbo.VisaData", "MigrationCardSeries", c => c.String());
            AddColumn("dbo.VisaData", "TravelPurpose", c => c.String());
        }
        
        public override void Down()
        {
            // Columns are dropped in the reverse order of Up.
            DropColumn("dbo.VisaData", "TravelPurpose");
            DropColumn("dbo.VisaData", "MigrationCardSeries");
            DropColumn("dbo.VisaData", "CrossBoardPassDate");
            DropColumn("dbo.VisaData", "VisaSeries");
            DropColumn("dbo.DocumentData", "DocumentSeries");
        }
    }
}
