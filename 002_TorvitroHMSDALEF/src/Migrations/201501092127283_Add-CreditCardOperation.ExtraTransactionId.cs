/*
 * Adds a nullable string column ExtraTransactionId to dbo.CreditCardOperation, and Down reverses
 * it.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class AddCreditCardOperationExtraTransactionId : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CreditCardOperation", "ExtraTransactionId", c => c.String());
        }
        
        public override void Down()
        {
            // Dropping the column discards any values already stored in it.
            DropColumn("dbo.CreditCardOperation", "ExtraTransactionId");
        }
    }
}
