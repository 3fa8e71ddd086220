/*
 * Widens the exchange rate's scale from 2 to 6 decimal places on upgrade and narrows it back on
 * downgrade.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class CurrencyExchangeRatePrecision : DbMigration
    {
        public override void Up()
        {
            AlterColumn("dict.CurrencyExchangeRate", "ExchangeRate", c => c.Decimal(nullable: false, precision: 18, scale: 6));
        }
        
        public override void Down()
        {
            // Narrowing back to scale 2 rounds the stored rates, so 1.234567 becomes 1.23.
            AlterColumn("dict.CurrencyExchangeRate", "ExchangeRate", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
    }
}
