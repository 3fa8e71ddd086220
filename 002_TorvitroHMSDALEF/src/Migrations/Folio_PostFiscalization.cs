namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;
    
    [GeneratedCode("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class Folio_PostFiscalization : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Folio_PostFiscalization));
        
        string IMigrationMetadata.Id
        {
            get { return "202002031159129_Folio_PostFiscalization"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
        
        public override void Up()
        {
            CreateTable(
                "dbo.FiscalizationQueue",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        PropertyId = c.Long(nullable: false),
                        TransactionId = c.Long(nullable: false),
                        WorkstationId = c.Long(nullable: false),
                        PostFiscalStatus = c.Int(nullable: false),
                        PostFiscalOperationId = c.Long(),
                        Status = c.Int(nullable: false),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(nullable: false),
                        ModifiedDate = c.DateTime(),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dbo.Transaction", t => t.TransactionId)
                .ForeignKey("dict.Workstation", t => t.WorkstationId)
                .Index(t => new { t.PropertyId, t.WorkstationId, t.CreatedDate }, name: "IX_WorkstationStatus")
                .Index(t => t.TransactionId)
                .Index(t => t.Status)
                .Index(t => t.CreatedDate)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            AddColumn("dbo.Transaction", "PostFiscalState", c => c.Int(nullable: false));
            AddColumn("dbo.Transaction", "LastPostFiscalOperationId", c => c.Long());
            AddColumn("dbo.ExternalDeviceOperation", "InvoiceId", c => c.Long());
            AddColumn("dbo.InvoiceTransaction", "Date", c => c.DateTime());
            CreateIndex("dbo.Transaction", "LastPostFiscalOperationId");
            CreateIndex("dbo.ExternalDeviceOperation", "InvoiceId");
            AddForeignKey("dbo.ExternalDeviceOperation", "InvoiceId", "dbo.Invoice", "Id");
            AddForeignKey("dbo.Transaction", "LastPostFiscalOperationId", "dbo.ExternalDeviceOperation", "Id");
        }
        
        public override void Down()
        {
            DropForeignKey("dbo.FiscalizationQueue", "WorkstationId", "dict.Workstation");
            DropForeignKey("dbo.FiscalizationQueue", "TransactionId", "dbo.Transaction");
            DropForeignKey("dbo.FiscalizationQueue", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.FiscalizationQueue", "CreatedUserId", "security.User");
            DropForeignKey("dbo.Transaction", "LastPostFiscalOperationId", "dbo.ExternalDeviceOperation");
            DropForeignKey("dbo.ExternalDeviceOperation", "InvoiceId", "dbo.Invoice");
            DropIndex("dbo.FiscalizationQueue", new[] { "ModifiedUserId" });
            DropIndex("dbo.FiscalizationQueue", new[] { "CreatedUserId" });
            DropIndex("dbo.FiscalizationQueue", new[] { "CreatedDate" });
            DropIndex("dbo.FiscalizationQueue", new[] { "Status" });
            DropIndex("dbo.FiscalizationQueue", new[] { "TransactionId" });
            DropIndex("dbo.FiscalizationQueue", "IX_WorkstationStatus");
            DropIndex("dbo.ExternalDeviceOperation", new[] { "InvoiceId" });
            DropIndex("dbo.Transaction", new[] { "LastPostFiscalOperationId" });
            DropColumn("dbo.InvoiceTransaction", "Date");
            DropColumn("dbo.ExternalDeviceOperation", "InvoiceId");
            DropColumn("dbo.Transaction", "LastPostFiscalOperationId");
            DropColumn("dbo.Transaction", "PostFiscalState");
            DropTable("dbo.FiscalizationQueue");
        }
    }
}
