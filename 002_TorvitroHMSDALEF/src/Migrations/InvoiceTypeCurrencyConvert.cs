/*
 * Adds a required RecalcLocalCurrency flag to dict.InvoiceType, and Down drops it.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InvoiceTypeCurrencyConvert : DbMigration
    {
        public override void Up()
        {
            // The explicit false default gives every existing invoice type a value.
            AddColumn("dict.InvoiceType", "RecalcLocalCurrency", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dict.InvoiceType", "RecalcLocalCurrency");
        }
    }
}
