namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public partial class TransactionCodeCurrency : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.TransactionCode", "CurrencyId", c => c.Long());
            CreateIndex("dict.TransactionCode", "CurrencyId");
            AddForeignKey("dict.TransactionCode", "CurrencyId", "dict.Currency", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dict.TransactionCode", "CurrencyId", "dict.Currency");
            DropIndex("dict.TransactionCode", new[] { "CurrencyId" });
            DropColumn("dict.TransactionCode", "CurrencyId");
        }
    }
}
