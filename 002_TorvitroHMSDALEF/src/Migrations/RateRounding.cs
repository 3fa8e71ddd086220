namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class RateRounding : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.Rate", "RoundTo", c => c.Decimal(nullable: false, precision: 18, scale: 2));
            AddColumn("dict.Rate", "RoundingMode", c => c.Int(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dict.Rate", "RoundingMode");
            DropColumn("dict.Rate", "RoundTo");
        }
    }
}
