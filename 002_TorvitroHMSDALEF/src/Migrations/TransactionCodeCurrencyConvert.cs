/*
 * Replaces the int CurrencyConvertionMode column on dict.TransactionCode with a boolean
 * ConvertLocalPriceOnPayment.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class TransactionCodeCurrencyConvert : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.TransactionCode", "ConvertLocalPriceOnPayment", c => c.Boolean(nullable: false, defaultValue: false));
            // The old mode values are dropped without being carried into the new flag.
            DropColumn("dict.TransactionCode", "CurrencyConvertionMode");
        }
        
        public override void Down()
        {
            // Re-adds the column as required, so rows get a default value, not their old mode.
            AddColumn("dict.TransactionCode", "CurrencyConvertionMode", c => c.Int(nullable: false));
            DropColumn("dict.TransactionCode", "ConvertLocalPriceOnPayment");
        }
    }
}
