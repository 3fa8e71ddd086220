/*
 * Replaces the foreign key from credit card operations to dict.CreditCardType with a non-null
 * integer CardType column. Down restores the nullable key column, its index and its constraint in
 * reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class AddCreditCardTypeType : DbMigration
    {
        public override void Up()
        {
            // The constraint and index are removed before the column is dropped, because SQL
            // Server will not drop a column that an index or foreign key still references.
            DropForeignKey("dbo.CreditCardOperation", "CreditCardTypeId", "dict.CreditCardType");
            DropIndex("dbo.CreditCardOperation", new[] { "CreditCardTypeId" });
            AddColumn("dbo.CreditCardOperation", "CardType", c => c.Int(nullable: false));
            DropColumn("dbo.CreditCardOperation", "CreditCardTypeId");
        }
        
        public override void Down()
        {
            // The column comes back nullable and empty, so CardType values are lost and nothing is
            // copied back.
            AddColumn("dbo.CreditCardOperation", "CreditCardTypeId", c => c.Long());
            DropColumn("dbo.CreditCardOperation", "CardType");
            CreateIndex("dbo.CreditCardOperation", "CreditCardTypeId");
            AddForeignKey("dbo.CreditCardOperation", "CreditCardTypeId", "dict.CreditCardType", "Id");
        }
    }
}
