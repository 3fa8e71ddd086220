namespace Torvitro.HMS.DAL.EF.Migrations {
    using System;
    using System.Data.Entity.Migrations;
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed partial class FolioContracts : DbMigration
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Contract",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        FolioId = c.Long(nullable: false),
                        Type = c.Int(nullable: false),
                        Number = c.String(),
                        Comment = c.String(),
                        FromDate = c.DateTime(),
                        ToDate = c.DateTime(),
                        RateId = c.Long(),
                        IsActive = c.Boolean(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedDate = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Rate", t => t.RateId)
                .ForeignKey("dbo.Folio", t => t.FolioId)
                .Index(t => t.FolioId)
                .Index(t => t.RateId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            Sql(@"
insert into Contract (FolioId, Type, RateId, IsActive, CreatedDate, ModifiedDate)
select FolioId, 1, DefaultRateId, 1, getdate(), getdate() from CompanyProfile cp where cp.DefaultRateId is not null");
            Sql(@"
insert into Contract (FolioId, Type, RateId, IsActive, CreatedDate, ModifiedDate)
select FolioId, 2, PayerDefaultRateId, 1, getdate(), getdate() from CompanyProfile cp where cp.PayerDefaultRateId is not null");
            Sql(@"
insert into Contract (FolioId, Type, RateId, IsActive, CreatedDate, ModifiedDate)
select FolioId, 3, AgentDefaultRateId, 1, getdate(), getdate() from CompanyProfile cp where cp.AgentDefaultRateId is not null");
            DropForeignKey("dbo.CompanyProfile", "DefaultRateId", "dict.Rate");
            DropForeignKey("dbo.CompanyProfile", "AgentDefaultRateId", "dict.Rate");
            DropForeignKey("dbo.CompanyProfile", "PayerDefaultRateId", "dict.Rate");
            DropIndex("dbo.CompanyProfile", new[] { "DefaultRateId" });
            DropIndex("dbo.CompanyProfile", new[] { "AgentDefaultRateId" });
            DropIndex("dbo.CompanyProfile", new[] { "PayerDefaultRateId" });
            DropColumn("dbo.CompanyProfile", "DefaultRateId");
            DropColumn("dbo.CompanyProfile", "AgentDefaultRateId");
            DropColumn("dbo.CompanyProfile", "PayerDefaultRateId");
        }
        
        public override void Down()
        {
            AddColumn("dbo.CompanyProfile", "PayerDefaultRateId", c => c.Long());
            AddColumn("dbo.CompanyProfile", "AgentDefaultRateId", c => c.Long());
            AddColumn("dbo.CompanyProfile", "DefaultRateId", c => c.Long());
            DropForeignKey("dbo.Contract", "FolioId", "dbo.Folio");
            DropForeignKey("dbo.Contract", "RateId", "dict.Rate");
            DropForeignKey("dbo.Contract", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.Contract", "CreatedUserId", "security.User");
            DropIndex("dbo.Contract", new[] { "ModifiedUserId" });
            DropIndex("dbo.Contract", new[] { "CreatedUserId" });
            DropIndex("dbo.Contract", new[] { "RateId" });
            DropIndex("dbo.Contract", new[] { "FolioId" });
            DropTable("dbo.Contract");
            CreateIndex("dbo.CompanyProfile", "PayerDefaultRateId");
            CreateIndex("dbo.CompanyProfile", "AgentDefaultRateId");
            CreateIndex("dbo.CompanyProfile", "DefaultRateId");
            AddForeignKey("dbo.CompanyProfile", "PayerDefaultRateId", "dict.Rate", "Id");
            AddForeignKey("dbo.CompanyProfile", "AgentDefaultRateId", "dict.Rate", "Id");
            AddForeignKey("dbo.CompanyProfile", "DefaultRateId", "dict.Rate", "Id");
        }
    }
}
