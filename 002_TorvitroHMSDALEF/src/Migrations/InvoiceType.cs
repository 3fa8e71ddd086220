/*
 * Adds two required flags, DetailedFiscalization and RequiresBlank, to invoice types; Down drops
 * them in reverse order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InvoiceType : DbMigration
    {
        public override void Up()
        {
            // The false default gives existing invoice types a value, since these columns are not
            // nullable.
            AddColumn("dict.InvoiceType", "DetailedFiscalization", c => c.Boolean(nullable: false, defaultValue: false));
            AddColumn("dict.InvoiceType", "RequiresBlank", c => c.Boolean(nullable: false, defaultValue: false));
        }
        
        public override void Down()
        {
            DropColumn("dict.InvoiceType", "RequiresBlank");
            DropColumn("dict.InvoiceType", "DetailedFiscalization");
        }
    }
}
