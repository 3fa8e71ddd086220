/*
 * Adds a ProcessingDateTime column to dbo.CreditCardOperation, and removes it on rollback.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddCreditCardOperation_ProcessingDateTime : DbMigration
    {
        public override void Up()
        {
            // No nullable argument is given, so the column accepts nulls and existing rows need no
            // value.
            AddColumn("dbo.CreditCardOperation", "ProcessingDateTime", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.CreditCardOperation", "ProcessingDateTime");
        }
    }
}
