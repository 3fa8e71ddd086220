namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class GuaranteeOriginPoint : DbMigration
    {
        public override void Up()
        {
            AddColumn("dict.GuaranteeKind", "OriginPoint", c => c.Int(nullable: false));
            AddColumn("dbo.Invoice", "Notes", c => c.String());
        }
        
        public override void Down()
        {
            DropColumn("dbo.Invoice", "Notes");
            DropColumn("dict.GuaranteeKind", "OriginPoint");
        }
    }
}
