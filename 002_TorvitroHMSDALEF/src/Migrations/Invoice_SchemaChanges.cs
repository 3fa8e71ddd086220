/*
 * Limits invoice GenericNo to 64 characters; Down widens it back to an unbounded string.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Invoice_SchemaChanges : DbMigration
    {
        public override void Up()
        {
            // Can fail if stored values exceed 64 characters.
            AlterColumn("dbo.Invoice", "GenericNo", c => c.String(maxLength: 64));
        }
        
        public override void Down()
        {
            AlterColumn("dbo.Invoice", "GenericNo", c => c.String());
        }
    }
}
