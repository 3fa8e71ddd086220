/*
 * Adds a nullable Identifier text column to VisaData with no length limit set; Down drops it and
 * any stored values.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class VisaDataIdentifier : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.VisaData", "Identifier", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.VisaData", "Identifier");
        }
    }
}
