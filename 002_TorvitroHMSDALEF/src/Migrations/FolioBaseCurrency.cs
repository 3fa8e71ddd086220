namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FolioBaseCurrency : DbMigration
    {
        public override void Up()
        {
            // Existing folios get 0, and the foreign key below needs a Currency with that Id for
            // them.
            AddColumn("dbo.Folio", "BaseCurrencyId", c => c.Long(nullable: false));
            CreateIndex("dbo.Folio", "BaseCurrencyId");
            AddForeignKey("dbo.Folio", "BaseCurrencyId", "dict.Currency", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.Folio", "BaseCurrencyId", "dict.Currency");
            DropIndex("dbo.Folio", new[] { "BaseCurrencyId" });
            DropColumn("dbo.Folio", "BaseCurrencyId");
        }
    }
}
