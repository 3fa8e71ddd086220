/*
 * Adds a nullable text column CardIssuer to dbo.CreditCardOperation on upgrade and drops it on
 * downgrade, discarding any values stored there.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddCreditCardOperationCardIssuer : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CreditCardOperation", "CardIssuer", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.CreditCardOperation", "CardIssuer");
        }
    }
}
