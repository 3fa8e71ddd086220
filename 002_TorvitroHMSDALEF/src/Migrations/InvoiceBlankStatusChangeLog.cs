/*
 * Entity Framework 6 migration that creates dbo.InvoiceBlankStatusChangeLog. Each row is tied to
 * one invoice blank and optionally to an invoice, and carries a reason text, an exception message
 * and audit columns. Up creates the table with its primary key, four foreign keys and one index
 * per foreign key column. Down drops the foreign keys, then the indexes, then the table, so
 * nothing is left referencing it.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("EntityFramework.Migrations", "6.2.0-61023")]
    public sealed class InvoiceBlankStatusChangeLog : DbMigration, global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata
    {
        public override void Up()
        {
            // InvoiceBlankId is required, while InvoiceId, CreatedUserId and ModifiedUserId are
            // nullable, so a log row must name a blank but may exist without an invoice or a known
            // user. RowVersion is a store-generated SQL Server rowversion that changes on every
            // update of the row.
            CreateTable(
                "dbo.InvoiceBlankStatusChangeLog",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        InvoiceBlankId = c.Long(nullable: false),
                        InvoiceId = c.Long(),
                        ReasonStatusChange = c.String(),
                        ExceptionMessage = c.String(),
                        AddedAt = c.DateTime(nullable: false),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedAt = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedAt = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("dbo.Invoice", t => t.InvoiceId)
                .ForeignKey("dbo.InvoiceBlank", t => t.InvoiceBlankId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .Index(t => t.InvoiceBlankId)
                .Index(t => t.InvoiceId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
        }
        
        public override void Down()
        {
            // Two of these foreign keys point at security.User, one for each user column. Each
            // drop names its dependent column so that the matching constraint is removed.
            DropForeignKey("dbo.InvoiceBlankStatusChangeLog", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.InvoiceBlankStatusChangeLog", "InvoiceBlankId", "dbo.InvoiceBlank");
            DropForeignKey("dbo.InvoiceBlankStatusChangeLog", "InvoiceId", "dbo.Invoice");
            DropForeignKey("dbo.InvoiceBlankStatusChangeLog", "CreatedUserId", "security.User");
            DropIndex("dbo.InvoiceBlankStatusChangeLog", new[] { "ModifiedUserId" });
            DropIndex("dbo.InvoiceBlankStatusChangeLog", new[] { "CreatedUserId" });
            DropIndex("dbo.InvoiceBlankStatusChangeLog", new[] { "InvoiceId" });
            DropIndex("dbo.InvoiceBlankStatusChangeLog", new[] { "InvoiceBlankId" });
            // The table is dropped last, after every constraint and index defined on it.
            DropTable("dbo.InvoiceBlankStatusChangeLog");
        }

        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201810021306409_InvoiceBlank-StatusChangeLog"; }
        }
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string global::System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(InvoiceBlankStatusChangeLog));
    }
}
