/*
 * Adds a nullable decision date and a territory of up to 50 characters to visa data; Down drops
 * both again in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class VisaDataExtension : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.VisaData", "DecisionDate", c => c.DateTime());
            AddColumn("dbo.VisaData", "Territory", c => c.String(maxLength: 50));
        }
        
        public override void Down()
        {
            DropColumn("dbo.VisaData", "Territory");
            DropColumn("dbo.VisaData", "DecisionDate");
        }
    }
}
