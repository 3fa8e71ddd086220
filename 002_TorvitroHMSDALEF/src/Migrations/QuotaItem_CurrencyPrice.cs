/*
 * Gives each quota item a second price with its own optional currency, linked to the currency
 * dictionary, and seeds it from the existing price; Down removes the key, index and columns in
 * reverse.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class QuotaItem_CurrencyPrice : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.QuotaItem", "RatePrice", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.QuotaItem", "RatePriceCurrencyId", c => c.Long());
            CreateIndex("dbo.QuotaItem", "RatePriceCurrencyId");
            AddForeignKey("dbo.QuotaItem", "RatePriceCurrencyId", "dict.Currency", "Id");
            // Runs last so both new columns exist; copies each row's current price and currency
            // into them.
            Sql("update dbo.QuotaItem set RatePrice = Price, RatePriceCurrencyId = PriceCurrencyId");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.QuotaItem", "RatePriceCurrencyId", "dict.Currency");
            DropIndex("dbo.QuotaItem", new[] { "RatePriceCurrencyId" });
            DropColumn("dbo.QuotaItem", "RatePriceCurrencyId");
            DropColumn("dbo.QuotaItem", "RatePrice");
        }
    }
}
