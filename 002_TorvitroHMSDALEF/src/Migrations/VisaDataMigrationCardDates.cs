namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class VisaDataMigrationCardDates : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.VisaData", "MigrationCardArrivalDate", c => c.DateTime());
            AddColumn("dbo.VisaData", "MigrationCardDepartureDate", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.VisaData", "MigrationCardDepartureDate");
            DropColumn("dbo.VisaData", "MigrationCardArrivalDate");
        }
    }
}
