/*
 * Adds string columns InvoiceNumber and RRN to dbo.CreditCardOperation. Down removes them in the
 * reverse of the order Up added them.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class RRNInvoiceNumberAddCreditCardOperation : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CreditCardOperation", "InvoiceNumber", c => c.String());
            AddColumn("dbo.CreditCardOperation", "RRN", c => c.String());
        }
        
        /// <summary>
        /// Rolling back loses every stored RRN and invoice number.
        /// </summary>
        public override void Down()
        {
            DropColumn("dbo.CreditCardOperation", "RRN");
            DropColumn("dbo.CreditCardOperation", "InvoiceNumber");
        }
    }
}
