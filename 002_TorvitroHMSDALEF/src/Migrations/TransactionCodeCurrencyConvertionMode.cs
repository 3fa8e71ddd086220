namespace Torvitro.HMS.DAL.EF.Migrations {
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class TransactionCodeCurrencyConvertionMode : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.TransactionCode", "CurrencyConvertionMode", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dict.TransactionCode", "CurrencyConvertionMode");
        }
    }
}
