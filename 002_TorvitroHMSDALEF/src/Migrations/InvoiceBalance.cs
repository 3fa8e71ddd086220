/*
 * Adds a nullable local-currency reference and a local-currency balance to invoices, linking the
 * reference to the currency dictionary; Down undoes each step in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InvoiceBalance : DbMigration
    {
        public override void Up()
        {
            // Nullable, so existing invoices pass the new foreign key with no currency set.
            AddColumn("dbo.Invoice", "LocalCurrencyId", c => c.Long());
            AddColumn("dbo.Invoice", "LocalCurrencyBalance", c => c.Decimal(precision: 18, scale: 2));
            CreateIndex("dbo.Invoice", "LocalCurrencyId");
            AddForeignKey("dbo.Invoice", "LocalCurrencyId", "dict.Currency", "Id");
        }
        
        public override void Down()
        {
            // The foreign key goes first, since the index and column cannot be dropped while the
            // constraint depends on them.
            DropForeignKey("dbo.Invoice", "LocalCurrencyId", "dict.Currency");
            DropIndex("dbo.Invoice", new[] { "LocalCurrencyId" });
            DropColumn("dbo.Invoice", "LocalCurrencyBalance");
            DropColumn("dbo.Invoice", "LocalCurrencyId");
        }
    }
}
