#pragma warning disable 1591

namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed class KeyCardIntegrationTables : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dict.AccessArea",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Name = c.String(),
                        Code = c.String(nullable: false, maxLength: 64),
                        Code2 = c.String(nullable: false, maxLength: 8),
                        PropertyId = c.Long(nullable: false),
                        LastUpdateSendType = c.String(maxLength: 8),
                        CreateDate = c.DateTime(),
                        IsActive = c.Boolean(nullable: false),
                        SortOrder = c.Single(nullable: false),
                        SystemUse = c.Boolean(nullable: false),
                        OwsCode = c.String(maxLength: 10),
                        Description = c.String(),
                        rv = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateUtc = c.DateTime(nullable: false),
                        ModifiedDateUtc = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Property", t => t.PropertyId, cascadeDelete: true)
                .Index(t => t.PropertyId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            CreateTable(
                "dict.ExternalDevice",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ProviderSettings = c.String(storeType: "xml"),
                        ExternalDeviceInterfaceId = c.Long(nullable: false),
                        WorkstationId = c.Long(),
                        Code = c.String(nullable: false, maxLength: 64),
                        Code2 = c.String(nullable: false, maxLength: 8),
                        PropertyId = c.Long(nullable: false),
                        LastUpdateSendType = c.String(maxLength: 8),
                        CreateDate = c.DateTime(),
                        IsActive = c.Boolean(nullable: false),
                        SortOrder = c.Single(nullable: false),
                        SystemUse = c.Boolean(nullable: false),
                        OwsCode = c.String(maxLength: 10),
                        Description = c.String(),
                        rv = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateUtc = c.DateTime(nullable: false),
                        ModifiedDateUtc = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("dict.ExternalDeviceInterface", t => t.ExternalDeviceInterfaceId, cascadeDelete: true)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Property", t => t.PropertyId, cascadeDelete: true)
                .ForeignKey("dict.Workstation", t => t.WorkstationId)
                .Index(t => t.ExternalDeviceInterfaceId)
                .Index(t => t.WorkstationId)
                .Index(t => t.PropertyId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            CreateTable(
                "dbo.ReservationKeyCard",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ExternalDeviceId = c.Long(nullable: false),
                        CreatedDateUtc = c.DateTime(nullable: false),
                        ModifiedDateUtc = c.DateTime(nullable: false),
                        ReservationId = c.Long(nullable: false),
                        RoomId = c.Long(nullable: false),
                        IsDeleted = c.Boolean(nullable: false),
                        rv = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateMachineDateTime = c.DateTime(nullable: false),
                        ModifiedMachineDateTime = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("dict.ExternalDevice", t => t.ExternalDeviceId, cascadeDelete: true)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dbo.Reservation", t => t.ReservationId)
                .ForeignKey("dict.Room", t => t.RoomId)
                .Index(t => t.ReservationId)
                .Index(t => t.RoomId)
                .Index(t => t.ExternalDeviceId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            CreateTable(
                "dict.RoomAccessArea",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        AccessAreaId = c.Long(),
                        RoomId = c.Long(),
                        rv = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateUtc = c.DateTime(nullable: false),
                        ModifiedDateUtc = c.DateTime(nullable: false),
                        CreatedUserId = c.Long(),
                        ModifiedUserId = c.Long(),
                    })
                .PrimaryKey(t => t.Id)
                .ForeignKey("dict.AccessArea", t => t.AccessAreaId)
                .ForeignKey("security.User", t => t.CreatedUserId)
                .ForeignKey("security.User", t => t.ModifiedUserId)
                .ForeignKey("dict.Room", t => t.RoomId)
                .Index(t => t.RoomId)
                .Index(t => t.AccessAreaId)
                .Index(t => t.ModifiedUserId)
                .Index(t => t.CreatedUserId);
            
            AddColumn("dict.Room", "LockCode", c => c.String());
            DropColumn("dict.Workstation", "HasKeyEncoder");
        }
        
        public override void Down()
        {
            AddColumn("dict.Workstation", "HasKeyEncoder", c => c.Boolean(nullable: false));
            DropForeignKey("dict.RoomAccessArea", "RoomId", "dict.Room");
            DropForeignKey("dict.RoomAccessArea", "ModifiedUserId", "security.User");
            DropForeignKey("dict.RoomAccessArea", "CreatedUserId", "security.User");
            DropForeignKey("dict.RoomAccessArea", "AccessAreaId", "dict.AccessArea");
            DropForeignKey("dict.AccessArea", "PropertyId", "dict.Property");
            DropForeignKey("dbo.ReservationKeyCard", "RoomId", "dict.Room");
            DropForeignKey("dbo.ReservationKeyCard", "ReservationId", "dbo.Reservation");
            DropForeignKey("dbo.ReservationKeyCard", "ModifiedUserId", "security.User");
            DropForeignKey("dbo.ReservationKeyCard", "ExternalDeviceId", "dict.ExternalDevice");
            DropForeignKey("dbo.ReservationKeyCard", "CreatedUserId", "security.User");
            DropForeignKey("dict.ExternalDevice", "WorkstationId", "dict.Workstation");
            DropForeignKey("dict.ExternalDevice", "PropertyId", "dict.Property");
            DropForeignKey("dict.ExternalDevice", "ModifiedUserId", "security.User");
            DropForeignKey("dict.ExternalDevice", "ExternalDeviceInterfaceId", "dict.ExternalDeviceInterface");
            DropForeignKey("dict.ExternalDevice", "CreatedUserId", "security.User");
            DropForeignKey("dict.AccessArea", "ModifiedUserId", "security.User");
            DropForeignKey("dict.AccessArea", "CreatedUserId", "security.User");
            DropIndex("dict.RoomAccessArea", new[] { "CreatedUserId" });
            DropIndex("dict.RoomAccessArea", new[] { "ModifiedUserId" });
            DropIndex("dict.RoomAccessArea", new[] { "AccessAreaId" });
            DropIndex("dict.RoomAccessArea", new[] { "RoomId" });
            DropIndex("dbo.ReservationKeyCard", new[] { "CreatedUserId" });
            DropIndex("dbo.ReservationKeyCard", new[] { "ModifiedUserId" });
            DropIndex("dbo.ReservationKeyCard", new[] { "ExternalDeviceId" });
            DropIndex("dbo.ReservationKeyCard", new[] { "RoomId" });
            DropIndex("dbo.ReservationKeyCard", new[] { "ReservationId" });
            DropIndex("dict.ExternalDevice", new[] { "CreatedUserId" });
            DropIndex("dict.ExternalDevice", new[] { "ModifiedUserId" });
            DropIndex("dict.ExternalDevice", new[] { "PropertyId" });
            DropIndex("dict.ExternalDevice", new[] { "WorkstationId" });
            DropIndex("dict.ExternalDevice", new[] { "ExternalDeviceInterfaceId" });
            DropIndex("dict.AccessArea", new[] { "CreatedUserId" });
            DropIndex("dict.AccessArea", new[] { "ModifiedUserId" });
            DropIndex("dict.AccessArea", new[] { "PropertyId" });
            DropColumn("dict.Room", "LockCode");
            DropTable("dict.RoomAccessArea");
            DropTable("dbo.ReservationKeyCard");
            DropTable("dict.ExternalDevice");
            DropTable("dict.AccessArea");
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Id
        {
            get { return "201408081547427_KeyCardIntegrationTables"; }
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Source
        {
            get { return null; }
        }
        
        System.String System.Data.Entity.Migrations.Infrastructure.IMigrationMetadata.Target
        {
            get { return Resources.GetString("Target"); }
        }

        private readonly global::System.Resources.ResourceManager Resources = new global::System.Resources.ResourceManager(typeof(KeyCardIntegrationTables));
    }
}
#pragma warning restore 1591
