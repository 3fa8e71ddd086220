/*
 * Widens IncludedTaxAmount on Transaction and InvoiceTransaction from two to four decimal places,
 * keeping precision 18 and non-null. Down narrows both back.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class TransactionTaxPrecision : DbMigration
    {
        public override void Up()
        {
            // Scale 4 within precision 18 leaves 14 integer digits, so 12.3456 is stored exactly.
            AlterColumn("dbo.Transaction", "IncludedTaxAmount", c => c.Decimal(nullable: false, precision: 18, scale: 4));
            AlterColumn("dbo.InvoiceTransaction", "IncludedTaxAmount", c => c.Decimal(nullable: false, precision: 18, scale: 4));
        }
        
        public override void Down()
        {
            // Going back to scale 2 loses stored digits past the second decimal place.
            AlterColumn("dbo.InvoiceTransaction", "IncludedTaxAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AlterColumn("dbo.Transaction", "IncludedTaxAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
    }
}
