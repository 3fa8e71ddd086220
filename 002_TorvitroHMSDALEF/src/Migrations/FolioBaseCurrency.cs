namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    public partial class FolioBaseCurrency : DbMigration
    {
        public override void Up()
        {
            // Added as nullable first; existing folios take their local currency, else the first
            // property's, before the column is made required.
            AddColumn("dbo.Folio", "BaseCurrencyId", c => c.Long());
            Sql("update dbo.Folio set BaseCurrencyId = isnull(LocalCurrencyId, (select top 1 LocalCurrencyId from dict.Property where LocalCurrencyId is not null order by Id))");
            AlterColumn("dbo.Folio", "BaseCurrencyId", c => c.Long(nullable: false));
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
