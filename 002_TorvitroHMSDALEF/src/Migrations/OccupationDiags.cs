namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class OccupationDiags : DbMigration
    {
        public override void Up()
        {
            AddColumn("dbo.CompanyProfile", "Kpp", c => c.String());
            AddColumn("dbo.OccupationMatrix", "ModifiedDate", c => c.DateTime(nullable: false));
            AddColumn("dbo.OccupationMatrix", "ModifiedUserId", c => c.Long());
            CreateIndex("dbo.OccupationMatrix", "ModifiedUserId");
            AddForeignKey("dbo.OccupationMatrix", "ModifiedUserId", "security.User", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.OccupationMatrix", "ModifiedUserId", "security.User");
            DropIndex("dbo.OccupationMatrix", new[] { "ModifiedUserId" });
            DropColumn("dbo.OccupationMatrix", "ModifiedUserId");
            DropColumn("dbo.OccupationMatrix", "ModifiedDate");
            DropColumn("dbo.CompanyProfile", "Kpp");
        }
    }
}
