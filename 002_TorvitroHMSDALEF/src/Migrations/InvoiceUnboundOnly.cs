/*
 * Adds a required boolean column, UnboundTransationsOnly, to invoice types; Down drops it.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    using System.Resources;

    public sealed partial class InvoiceUnboundOnly : DbMigration
    {
        public override void Up()
        {
            // Any code or query that reads this column must use the exact spelling shown here.
            AddColumn("dict.InvoiceType", "UnboundTransationsOnly", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dict.InvoiceType", "UnboundTransationsOnly");
        }
    }
}
