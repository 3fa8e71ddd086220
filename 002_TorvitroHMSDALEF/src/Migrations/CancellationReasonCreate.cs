namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class CancellationReasonCreate : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dict.CancellationReason",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 255),
                        ExternalId = c.String(nullable: false, maxLength: 8),
                        PropertyId = c.Long(nullable: false),
                        ObjectTag = c.String(maxLength: 8),
                        DeletedDateTime = c.DateTime(),
                        IsDeleted = c.Boolean(nullable: false),
                        Rank = c.Single(nullable: false),
                        IsDefault = c.Boolean(nullable: false),
                        Code = c.String(maxLength: 10),
                        Comment = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedDateTime = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Property", t => t.PropertyId)
                .Index(t => t.PropertyId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
        }
        
        public override void Down()
        {
            DropForeignKey("dict.CancellationReason", "PropertyId", "dict.Property");
            DropForeignKey("dict.CancellationReason", "ModifiedUserId", "security.User");
            DropForeignKey("dict.CancellationReason", "CreatedUserId", "security.User");
            DropIndex("dict.CancellationReason", new[] { "ModifiedUserId" });
            DropIndex("dict.CancellationReason", new[] { "CreatedUserId" });
            DropIndex("dict.CancellationReason", new[] { "PropertyId" });
            DropTable("dict.CancellationReason");
        }

        readonly System.Resources.ResourceManager Resources = new System.Resources.ResourceManager(typeof(CancellationReasonCreate));

        string IMigrationMetadata.Id
        {
            get { return "201601181008339_CancellationReason-Create"; }
        }
        
        string IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        string IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }
    }
}
