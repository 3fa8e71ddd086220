namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public partial class InvoiceFields : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Invoice", "PayTill", c => c.DateTime());
            AddColumn("dbo.Invoice", "Amount", c => c.Decimal(precision: 18, scale: 4));
            AddColumn("dbo.Invoice", "CurrencyId", c => c.Long(nullable: false));
            AddColumn("dbo.Invoice", "CurrencyConversionDate", c => c.DateTime());
            AddColumn("dbo.InvoiceTransaction", "LocalCurrencyAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.InvoiceTransaction", "LocalCurrencyId", c => c.Long(nullable: false));
            Sql("update Invoice set Amount = LocalCurrencyBalance, CurrencyId = LocalCurrencyId");
            Sql("update InvoiceTransaction set LocalCurrencyAmount = Amount, LocalCurrencyId = CurrencyId");
            CreateIndex("dbo.Invoice", "CurrencyId");
            CreateIndex("dbo.InvoiceTransaction", "LocalCurrencyId");
            AddForeignKey("dbo.Invoice", "CurrencyId", "dict.Currency", "Id");
            AddForeignKey("dbo.InvoiceTransaction", "LocalCurrencyId", "dict.Currency", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.InvoiceTransaction", "LocalCurrencyId", "dict.Currency");
            DropForeignKey("dbo.Invoice", "CurrencyId", "dict.Currency");
            DropIndex("dbo.InvoiceTransaction", new[] { "LocalCurrencyId" });
            DropIndex("dbo.Invoice", new[] { "CurrencyId" });
            DropColumn("dbo.InvoiceTransaction", "LocalCurrencyId");
            DropColumn("dbo.InvoiceTransaction", "LocalCurrencyAmount");
            DropColumn("dbo.Invoice", "CurrencyConversionDate");
            DropColumn("dbo.Invoice", "CurrencyId");
            DropColumn("dbo.Invoice", "Amount");
            DropColumn("dbo.Invoice", "PayTill");
        }
    }
}
