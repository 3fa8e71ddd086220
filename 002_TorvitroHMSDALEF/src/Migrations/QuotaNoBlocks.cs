namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public partial class QuotaNoBlocks : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.Quota", "NoBlocks", c => c.Boolean(nullable: false));
        }
        
        public override void Down()
        {
            DropColumn("dbo.Quota", "NoBlocks");
        }
    }
}
