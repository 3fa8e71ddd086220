/*
 * Adds two invoice type flags, both defaulting to false, and a tax amount column on invoice
 * transactions. Down drops the same three columns in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class IncludedTaxAmountCreate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.InvoiceType", "IncludeTransactionsFromSharedFolios", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dict.InvoiceType", "AutoGroupTransactions", c => c.Boolean(nullable: false, defaultValue: false));
            // Unlike the two flags above, this column is given no explicit default value.
            AddColumn("dbo.InvoiceTransaction", "IncludedTaxAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.InvoiceTransaction", "IncludedTaxAmount");
            DropColumn("dict.InvoiceType", "AutoGroupTransactions");
            DropColumn("dict.InvoiceType", "IncludeTransactionsFromSharedFolios");
        }
    }
}
