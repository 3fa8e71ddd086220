/*
 * Adds a nullable DeletedDate to invoices, so existing rows get null; Down drops it with any
 * stored dates.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class InvoiceDeletedDate : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Invoice", "DeletedDate", c => c.DateTime());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Invoice", "DeletedDate");
        }
    }
}
