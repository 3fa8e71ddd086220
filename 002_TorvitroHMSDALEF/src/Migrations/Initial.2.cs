namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.CodeDom.Compiler;
    using System.Data.Entity.Migrations;
    using System.Data.Entity.Migrations.Infrastructure;
    using System.Resources;

    [GeneratedCode("EntityFramework.Migrations", "6.1.1-30610")]
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        private readonly ResourceManager Resources = new ResourceManager(typeof(Initial));
        
        string IMigrationMetadata.Id
        {
            get { return "201610270024198_Initial"; }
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
                "dbo.Organizations",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        ArchivedOn = c.Long(),
                        RoomCount = c.Int(nullable: false),
                        LastSnapshotOn = c.DateTime(nullable: false),
                        SnapshotVersion = c.Int(nullable: false),
                        SessionDuration = c.Time(nullable: false, precision: 7),
                        DayStartsAt = c.Time(nullable: false, precision: 7),
                        DayEndsAt = c.Time(nullable: false, precision: 7),
                        NightAuditAt = c.Time(nullable: false, precision: 7),
                        EnableAutoInvoice = c.Boolean(nullable: false),
                        ForceInvoice = c.Boolean(nullable: false),
                        DefaultCountry = c.String(nullable: false, maxLength: 8),
                        DefaultLanguage = c.String(maxLength: 8),
                        DefaultTimeZone = c.String(nullable: false, maxLength: 64),
                        FirstLoginOn = c.DateTime(),
                        EnableSmsEmailOnArrival = c.Boolean(nullable: false),
                        MaxLoginCount = c.Single(nullable: false),
                        LogoutForUninvoiced = c.Boolean(nullable: false),
                        ConfigVersion = c.String(maxLength: 10),
                        Metadata = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOnServerTime = c.DateTime(nullable: false),
                        LastModifiedOnServerTime = c.DateTime(nullable: false),
                        RetVal = c.Long(),
                        SyncLevel = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.CallingLists",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        IsDone = c.Boolean(nullable: false),
                        Attempts = c.Int(nullable: false),
                        PartnerType = c.String(nullable: false, maxLength: 64),
                        Status = c.String(nullable: false, maxLength: 8),
                        PartnerId = c.Long(nullable: false),
                        Language = c.String(maxLength: 8),
                        Date = c.DateTime(),
                        Confirmed = c.Boolean(nullable: false),
                        Priority = c.Single(nullable: false),
                        Urgent = c.Boolean(nullable: false),
                        RequestType = c.String(maxLength: 10),
                        Purpose = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOnServerTime = c.DateTime(nullable: false),
                        LastModifiedOnServerTime = c.DateTime(nullable: false),
                        RetVal = c.Long(),
                        SyncLevel = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            CreateTable(
                "dbo.ClassProfiles",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        Type = c.String(nullable: false),
                        Guidelines = c.String(),
                        BusyTimes = c.String(),
                        Note = c.String(),
                        Description = c.String(),
                        Capacity = c.Int(nullable: false),
                        Amenities = c.String(),
                        BedType = c.String(),
                        View = c.String(),
                        ImageUrl = c.String(),
                        BasePrice = c.Decimal(nullable: false, precision: 18, scale: 2),
                        ExtraBeds = c.Int(nullable: false),
                        Label = c.String(nullable: false, maxLength: 64),
                        Code = c.String(nullable: false, maxLength: 8),
                        LocationId = c.Long(nullable: false),
                        Category = c.String(maxLength: 8),
                        LockTS = c.DateTime(),
                        Locked = c.Boolean(nullable: false),
                        SortOrder = c.Single(nullable: false),
                        Smoking = c.Boolean(nullable: false),
                        Color = c.String(maxLength: 10),
                        Metadata = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOnServerTime = c.DateTime(nullable: false),
                        LastModifiedOnServerTime = c.DateTime(nullable: false),
                        RetVal = c.Long(),
                        SyncLevel = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
        }
        
        public override void Down()
        {
            DropTable("dbo.ClassProfiles");
            DropTable("dbo.CallingLists");
            DropTable("dbo.Organizations");
        }
    }
}
