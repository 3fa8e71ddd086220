using System;
using System.CodeDom.Compiler;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;
using System.Resources;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    [GeneratedCode("EntityFramework.Migrations", "6.1.3-40302")]
    public sealed class EntryGoalVisitPurposeCreateFiasAdd : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(EntryGoalVisitPurposeCreateFiasAdd));

        string IMigrationMetadata.Id
        {
            get { return "201703240845412_EntryGoal-VisitPurpose-Create-Fias-Add"; }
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
                "dict.EntryGoal",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        VisaTypeId = c.Long(),
                        Name = c.String(nullable: false, maxLength: 8),
                        PropertyId = c.Long(nullable: false),
                        Code = c.String(maxLength: 8),
                        Comment = c.String(nullable: false, maxLength: 255),
                        DeletedDate = c.DateTime(),
                        ForbidDeleting = c.Boolean(nullable: false),
                        Priority = c.Single(nullable: false),
                        NotCount = c.Boolean(nullable: false),
                        ValidFrom = c.String(maxLength: 10),
                        ValidUntil = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedDate = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Property", t => t.PropertyId)
                .ForeignKey("dict.VisaType", t => t.VisaTypeId)
                .Index(t => t.VisaTypeId)
                .Index(t => t.PropertyId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            CreateTable(
                "dict.VisitPurpose",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Name = c.String(nullable: false, maxLength: 8),
                        PropertyId = c.Long(nullable: false),
                        Code = c.String(maxLength: 8),
                        Comment = c.String(nullable: false, maxLength: 255),
                        DeletedDate = c.DateTime(),
                        ForbidDeleting = c.Boolean(nullable: false),
                        Priority = c.Single(nullable: false),
                        NotCount = c.Boolean(nullable: false),
                        ValidFrom = c.String(maxLength: 10),
                        ValidUntil = c.String(),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDate = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedDate = c.DateTime(nullable: false),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Property", t => t.PropertyId)
                .Index(t => t.PropertyId)
                .Index(t => t.CreatedUserId)
                .Index(t => t.ModifiedUserId);
            
            AddColumn("dbo.GuestInfoBase", "Fias", c => c.Guid());
            AddColumn("dbo.VisaData", "VisaMultiplicity", c => c.Int(nullable: false));
            AddColumn("dbo.VisaData", "EntryGoalId", c => c.Long());
            AddColumn("dbo.VisaData", "VisitPurposeId", c => c.Long());
            CreateIndex("dbo.VisaData", "EntryGoalId");
            CreateIndex("dbo.VisaData", "VisitPurposeId");
            AddForeignKey("dbo.VisaData", "EntryGoalId", "dict.EntryGoal", "Id");
            AddForeignKey("dbo.VisaData", "VisitPurposeId", "dict.VisitPurpose", "Id");
            Sql("UPDATE dbo.VisaData SET Notes=CONCAT(Notes, N'Цель приезда: ', TravelPurpose) where TravelPurpose is not NULL");
            Sql("UPDATE dbo.VisaData SET VisitPurposeId = (SELECT v.id FROM dict.VisitPurpose v WHERE v.[Name] = TravelPurpose)");
            DropColumn("dbo.VisaData", "TravelPurpose");
            Sql("if exists(select 1 from sys.views where name = 'VGuestInfoBase1KSR' and type = 'v')\r\ndrop view VGuestInfoBase1KSR;");
        }
        
        public override void Down()
        {
            AddColumn("dbo.VisaData", "TravelPurpose", c => c.String());
            DropForeignKey("dbo.VisaData", "VisitPurposeId", "dict.VisitPurpose");
            DropForeignKey("dict.VisitPurpose", "PropertyId", "dict.Property");
            DropForeignKey("dict.VisitPurpose", "ModifiedUserId", "security.User");
            DropForeignKey("dict.VisitPurpose", "CreatedUserId", "security.User");
            DropForeignKey("dbo.VisaData", "EntryGoalId", "dict.EntryGoal");
            DropForeignKey("dict.EntryGoal", "VisaTypeId", "dict.VisaType");
            DropForeignKey("dict.EntryGoal", "PropertyId", "dict.Property");
            DropForeignKey("dict.EntryGoal", "ModifiedUserId", "security.User");
            DropForeignKey("dict.EntryGoal", "CreatedUserId", "security.User");
            DropIndex("dict.VisitPurpose", new[] { "ModifiedUserId" });
            DropIndex("dict.VisitPurpose", new[] { "CreatedUserId" });
            DropIndex("dict.VisitPurpose", new[] { "PropertyId" });
            DropIndex("dict.EntryGoal", new[] { "ModifiedUserId" });
            DropIndex("dict.EntryGoal", new[] { "CreatedUserId" });
            DropIndex("dict.EntryGoal", new[] { "PropertyId" });
            DropIndex("dict.EntryGoal", new[] { "VisaTypeId" });
            DropIndex("dbo.VisaData", new[] { "VisitPurposeId" });
            DropIndex("dbo.VisaData", new[] { "EntryGoalId" });
            DropColumn("dbo.VisaData", "VisitPurposeId");
            DropColumn("dbo.VisaData", "EntryGoalId");
            DropColumn("dbo.VisaData", "VisaMultiplicity");
            DropColumn("dbo.GuestInfoBase", "Fias");
            DropTable("dict.VisitPurpose");
            DropTable("dict.EntryGoal");
        }
    }
}
