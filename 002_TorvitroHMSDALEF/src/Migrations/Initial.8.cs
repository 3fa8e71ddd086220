namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    
    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        public override void Up()
        {
            CreateTable(
                "dbo.Devices",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Serial = c.String(nullable: false),
                        DeviceCategoryID = c.Long(nullable: false),
                        FacilityID = c.Long(nullable: false),
                        FloorID = c.Long(nullable: false),
                        InstallationDate = c.DateTime(nullable: false),
                        CalibrationDate = c.DateTime(nullable: false),
                        HasConnection = c.Boolean(nullable: false),
                        HasImportSource = c.Boolean(nullable: false),
                        HasConfigSource = c.Boolean(nullable: false),
                        HasOutputSource = c.Boolean(nullable: false),
                        HasMeasurements = c.Boolean(nullable: false),
                        HasAlarms = c.Boolean(nullable: false),
                        Brand = c.String(),
                        DepartmentID = c.Long(),
                        ManufacturerID = c.Long(),
                        ImportSourceID = c.Long(),
                        TimeRestNormalAlarm = c.Decimal(nullable: false, precision: 18, scale: 2),
                        AccessRights = c.Int(nullable: false),
                        ApiKey = c.String(nullable: false, maxLength: 64),
                        Inputs = c.String(nullable: false, maxLength: 8),
                        VersionNo = c.Long(nullable: false),
                        OutputSource = c.String(maxLength: 8),
                        LastConnectionDate = c.DateTime(),
                        ImportSource = c.Boolean(nullable: false),
                        MeasurementInterval = c.Single(nullable: false),
                        ConfigSource = c.Boolean(nullable: false),
                        DeviceType = c.String(maxLength: 10),
                        Comment = c.String(maxLength: 2000),
                        RowVer = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationDate = c.DateTime(nullable: false),
                        ModificationDate = c.DateTime(nullable: false),
                        ConfigSourceID = c.Long(),
                        OutputSourceID = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.DevicesToBirthLogs",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        BirthLogID = c.Long(nullable: false),
                        DeviceID = c.Long(nullable: false),
                        Comment = c.String(maxLength: 2000),
                        RowVer = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationDate = c.DateTime(nullable: false),
                        ModificationDate = c.DateTime(nullable: false),
                        CreatedByID = c.Long(),
                        ModifiedByID = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.DevicesToConnections",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ConnectionUID = c.Long(nullable: false),
                        DeviceID = c.Long(nullable: false),
                        Comment = c.String(maxLength: 2000),
                        RowVer = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreationDate = c.DateTime(nullable: false),
                        ModificationDate = c.DateTime(nullable: false),
                        CreatedByID = c.Long(),
                        ModifiedByID = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.DevicesToConnections");
            DropTable("dbo.DevicesToBirthLogs");
            DropTable("dbo.Devices");
        }
    }
}
