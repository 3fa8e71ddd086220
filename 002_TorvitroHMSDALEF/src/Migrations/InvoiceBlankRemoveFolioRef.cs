/*
 * Removes the invoice blank's link to a folio by dropping its foreign key, index and column; Down
 * rebuilds them.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class InvoiceBlankRemoveFolioRef : DbMigration
    {
        public override void Up()
        {
            // The foreign key and index are dropped first because the column cannot be removed
            // while they depend on it.
            DropForeignKey("dbo.InvoiceBlank", "UsedOnFolioId", "dbo.Folio");
            DropIndex("dbo.InvoiceBlank", new[] { "UsedOnFolioId" });
            DropColumn("dbo.InvoiceBlank", "UsedOnFolioId");
        }
        
        public override void Down()
        {
            // Earlier folio links are not recovered here.
            AddColumn("dbo.InvoiceBlank", "UsedOnFolioId", c => c.Long(nullable: false));
            CreateIndex("dbo.InvoiceBlank", "UsedOnFolioId");
            AddForeignKey("dbo.InvoiceBlank", "UsedOnFolioId", "dbo.Folio", "Id");
        }
    }
}
