namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class FolioBalances : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Folio", "LocalCurrencyPaymentsAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.Folio", "LocalCurrencyStayAmount", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dbo.Folio", "LocalCurrencyBalanceForecast", c => c.Decimal(nullable: false, precision: 18, scale: 2));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Folio", "LocalCurrencyBalanceForecast");
            DropColumn("dbo.Folio", "LocalCurrencyStayAmount");
            DropColumn("dbo.Folio", "LocalCurrencyPaymentsAmount");
        }
    }
}
