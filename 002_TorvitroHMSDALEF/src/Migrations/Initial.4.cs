/*
 * Builds the initial database schema: Up creates ten tables for activity and alert logs, drivers
 * and their ratings, vehicles, message texts per language, and sent messages with their status
 * history and part lines, and Down removes them again. Only the three tables around
 * TorvitroSentMessages are linked by foreign keys; every other table stands alone, with ids such
 * as UserId or DriverId kept as plain columns. Six of the ten tables carry
 * CreatedOn/ModifiedOn/CreatedBy/ModifiedBy audit columns, and all but the two status tables carry
 * a rowversion TimeStamp. Down undoes Up by dropping constraints and indexes first and then the
 * tables in the reverse of creation order.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Infrastructure.Annotations;
    using System.Data.Entity.Migrations;
    
    public partial class Initial : DbMigration
    {
        /// <summary>
        /// Each CreateTable lists columns through the builder c: nullable: false gives NOT NULL,
        /// identity: true lets SQL Server number the key, and a string without maxLength becomes an
        /// unbounded nvarchar(max) column.
        /// </summary>
        public override void Up()
        {
            // The rowversion TimeStamp is filled by SQL Server and changes on every write to the
            // row, so EF can compare it to detect concurrent edits; it holds no date. CreatedBy
            // and ModifiedBy are nullable here, unlike in Driver, Vehicle and the other audited
            // tables, so a log row may carry no acting user id.
            CreateTable(
                "dbo.ActivityLog",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        UserId = c.Long(nullable: false),
                        UserName = c.String(),
                        ActivityDescription = c.String(maxLength: 2000),
                        TimeStamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedBy = c.Long(),
                        ModifiedBy = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // PhoneNumber and AssetNumber take at most 8 characters; SQL Server rejects a longer
            // value with a truncation error instead of cutting it. ClosedDuration is a Single,
            // stored as a 4-byte real, and Date is the only nullable date in this table.
            CreateTable(
                "dbo.AlertLog",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        MessageCode = c.String(nullable: false, maxLength: 64),
                        PhoneNumber = c.String(nullable: false, maxLength: 8),
                        UID = c.Long(nullable: false),
                        AssetNumber = c.String(maxLength: 8),
                        Date = c.DateTime(),
                        IsClosedAlart = c.Boolean(nullable: false),
                        ClosedDuration = c.Single(nullable: false),
                        IsEmail = c.Boolean(nullable: false),
                        CurrentStatus = c.String(maxLength: 10),
                        Error = c.String(maxLength: 2000),
                        TimeStamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedBy = c.Long(),
                        ModifiedBy = c.Long(),
                    })
                .PrimaryKey(t => t.Id);
            
            // Id is the identity key and is separate from IDNumber and DriverID, which are plain
            // non-null longs with no uniqueness. IsLicenceExpired is a stored flag beside the
            // nullable expiry date, so the schema does not keep the two in step. LicenceNumber and
            // Notes are unbounded, while ContactNumber, BarcodeID and GPSUnitId take at most 8
            // characters.
            CreateTable(
                "dbo.Driver",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        LicenceNumber = c.String(),
                        LinceneExpiryDate = c.DateTime(),
                        IsLicenceExpired = c.Boolean(nullable: false),
                        IDNumber = c.Long(nullable: false),
                        Status = c.Long(nullable: false),
                        FirstName = c.String(maxLength: 64),
                        LastName = c.String(maxLength: 64),
                        ContactNumber = c.String(maxLength: 8),
                        DriverID = c.Long(nullable: false),
                        BarcodeID = c.String(maxLength: 8),
                        Notes = c.String(),
                        ExpiryDate = c.DateTime(nullable: false),
                        LinkedGPSUnit = c.Boolean(nullable: false),
                        GPSUnitId = c.String(maxLength: 8),
                        ProfilePhoto = c.String(maxLength: 10),
                        DrivingHours = c.String(maxLength: 2000),
                        TimeStamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedBy = c.Long(nullable: false),
                        ModifiedBy = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // DriverId is a non-null string with no foreign key, so the database does not tie a
            // rating to a Driver row. Six of the long counters (HardBreaking, HarshAcceleration,
            // SpeedAccess, HardCorner, MinSpeed, AvgSpeed) each have a paired Single column ending
            // in Cal; TotalAccess, SingleMove and Accidents have none.
            CreateTable(
                "dbo.DriverRating",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        DriverId = c.String(nullable: false),
                        TotalAccess = c.Long(nullable: false),
                        TripsCount = c.Int(nullable: false),
                        HardBreaking = c.Long(nullable: false),
                        HarshAcceleration = c.Long(nullable: false),
                        SpeedAccess = c.Long(nullable: false),
                        HardCorner = c.Long(nullable: false),
                        Safety = c.Single(nullable: false),
                        HardBreakingCal = c.Single(nullable: false),
                        HarshAccelerationCal = c.Single(nullable: false),
                        SpeedAccessCal = c.Single(nullable: false),
                        HardCornerCal = c.Single(nullable: false),
                        Eco = c.Single(nullable: false),
                        SingleMove = c.Long(nullable: false),
                        MinSpeed = c.Long(nullable: false),
                        MinSpeedCal = c.Single(nullable: false),
                        AvgSpeed = c.Long(nullable: false),
                        AvgSpeedCal = c.Single(nullable: false),
                        Accidents = c.Long(nullable: false),
                        AccidentsType = c.String(maxLength: 64),
                        AccidentsImpact = c.String(maxLength: 64),
                        LinkedGPSUnit = c.Boolean(nullable: false),
                        GPSUnitId = c.String(maxLength: 8),
                        TimeStamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedBy = c.Long(nullable: false),
                        ModifiedBy = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Holds status rows for sent messages. Both foreign keys cascade, so deleting a
            // TorvitroSentMessages row or a TorvitroSentMessageStatusCode row also deletes the
            // status rows that point to it. Each key column gets its own non-unique index for
            // lookups by message or by code.
            CreateTable(
                "dbo.TorvitroSentMessageStatus",
                c => new
                    {
                        SentMessageStatusId = c.Long(nullable: false, identity: true),
                        SentMessageId = c.Long(nullable: false),
                        StatusTs = c.DateTime(nullable: false),
                        StatusCodeId = c.Int(nullable: false),
                        StatusDesc = c.String(maxLength: 2000),
                    })
                .PrimaryKey(t => t.SentMessageStatusId)
                .ForeignKey("dbo.TorvitroSentMessageStatusCode", t => t.StatusCodeId, cascadeDelete: true)
                .ForeignKey("dbo.TorvitroSentMessages", t => t.SentMessageId, cascadeDelete: true)
                .Index(t => t.SentMessageId)
                .Index(t => t.StatusCodeId);
            
            // Lookup table whose int identity key is what StatusCodeId in
            // TorvitroSentMessageStatus references, so the column type must stay int on both
            // sides. StatusDesc here is unbounded, while the StatusDesc column of
            // TorvitroSentMessageStatus is capped at 2000 characters.
            CreateTable(
                "dbo.TorvitroSentMessageStatusCode",
                c => new
                    {
                        StatusCodeId = c.Int(nullable: false, identity: true),
                        StatusDesc = c.String(),
                    })
                .PrimaryKey(t => t.StatusCodeId);
            
            // Parent of the status and part tables through its Id. The send, pickup and delivery
            // dates are each kept twice, as a DateTime and as a Hijri string of at most 10
            // characters, enough for a pattern like yyyy/MM/dd; nothing in the schema keeps each
            // pair consistent. Latitude and Longitude are 4-byte reals with about seven
            // significant digits. Status is a boolean, while StatusCode and StatusDescription are
            // strings of up to 20 characters.
            CreateTable(
                "dbo.TorvitroSentMessages",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        VendorOrderNumber = c.String(maxLength: 20),
                        WayBillNumber = c.String(maxLength: 20),
                        SentFrom = c.String(maxLength: 20),
                        SentTo = c.String(maxLength: 20),
                        Subject = c.String(maxLength: 250),
                        MessageBody = c.String(),
                        SendDate = c.DateTime(nullable: false),
                        SendDateHijriDate = c.String(maxLength: 10),
                        ResVendorId = c.Long(nullable: false),
                        ResPickupDate = c.DateTime(nullable: false),
                        ResPickupHijriDate = c.String(maxLength: 10),
                        MaxVendorId = c.Long(nullable: false),
                        MaxDeliveryDate = c.DateTime(nullable: false),
                        MaxDeliveryHijriDate = c.String(maxLength: 10),
                        Latitude = c.Single(nullable: false),
                        Longitude = c.Single(nullable: false),
                        Status = c.Boolean(nullable: false),
                        StatusCode = c.String(maxLength: 20),
                        StatusDescription = c.String(maxLength: 20),
                        MessageType = c.String(maxLength: 20),
                        IsRead = c.Boolean(nullable: false),
                        TimeStamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedBy = c.Long(nullable: false),
                        ModifiedBy = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Stores text per MessageCode and Language with no unique index on that pair, so
            // duplicate rows are accepted. MessageCode allows 20 characters here but 64 in
            // AlertLog. No audit columns are kept, only the rowversion.
            CreateTable(
                "dbo.MessageText",
                c => new
                    {
                        MessageTextId = c.Long(nullable: false, identity: true),
                        MessageCode = c.String(maxLength: 20),
                        Language = c.String(maxLength: 10),
                        MessageText = c.String(maxLength: 2000),
                        TimeStamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    })
                .PrimaryKey(t => t.MessageTextId);
            
            // VehicleGroupId and VehicleModelId are required ints with neither foreign key nor
            // index, so any value is accepted. VIN is capped at 17 characters, the standard
            // vehicle identification number length; UID and AssetNumber have the same types and
            // sizes as in AlertLog.
            CreateTable(
                "dbo.Vehicle",
                c => new
                    {
                        Id = c.Long(nullable: false, identity: true),
                        GPSModel = c.String(nullable: false, maxLength: 64),
                        SIM = c.String(nullable: false, maxLength: 8),
                        UID = c.Long(nullable: false),
                        AssetNumber = c.String(maxLength: 8),
                        VIN = c.String(maxLength: 17),
                        PlateNumber = c.String(maxLength: 8),
                        VehicleGroupId = c.Int(nullable: false),
                        VehicleModelId = c.Int(nullable: false),
                        VehicleType = c.String(maxLength: 10),
                        ManufacturingYear = c.String(maxLength: 10),
                        Notes = c.String(maxLength: 2000),
                        TimeStamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedOn = c.DateTime(nullable: false),
                        ModifiedOn = c.DateTime(nullable: false),
                        CreatedBy = c.Long(nullable: false),
                        ModifiedBy = c.Long(nullable: false),
                    })
                .PrimaryKey(t => t.Id);
            
            // Line items of a sent message: cascade delete removes them with their parent, and the
            // index on SentMessageId serves lookups of one message's parts. Nothing stops the same
            // PartNumber appearing twice for one message, and Quantity has no range check.
            CreateTable(
                "dbo.TorvitroSentMessagePart",
                c => new
                    {
                        SentMessagePartsId = c.Long(nullable: false, identity: true),
                        SentMessageId = c.Long(nullable: false),
                        PartNumber = c.String(nullable: false, maxLength: 20),
                        Quantity = c.Long(nullable: false),
                        TimeStamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                    })
                .PrimaryKey(t => t.SentMessagePartsId)
                .ForeignKey("dbo.TorvitroSentMessages", t => t.SentMessageId, cascadeDelete: true)
                .Index(t => t.SentMessageId);
            
        }
        
        /// <summary>
        /// Reverses Up; running it removes every table Up created together with all of their rows.
        /// </summary>
        public override void Down()
        {
            // Each foreign key must be dropped before the table it points to. Otherwise dropping
            // TorvitroSentMessages or TorvitroSentMessageStatusCode fails while rows in other
            // tables still reference them by constraint.
            DropForeignKey("dbo.TorvitroSentMessagePart", "SentMessageId", "dbo.TorvitroSentMessages");
            // The status table references two parents, so both of its constraints are removed
            // before either parent table is dropped.
            DropForeignKey("dbo.TorvitroSentMessageStatus", "SentMessageId", "dbo.TorvitroSentMessages");
            DropForeignKey("dbo.TorvitroSentMessageStatus", "StatusCodeId", "dbo.TorvitroSentMessageStatusCode");
            // Indexes are named by table and column list, which must match the single-column
            // indexes created in Up.
            DropIndex("dbo.TorvitroSentMessagePart", new[] { "SentMessageId" });
            DropIndex("dbo.TorvitroSentMessageStatus", new[] { "StatusCodeId" });
            DropIndex("dbo.TorvitroSentMessageStatus", new[] { "SentMessageId" });
            // Tables go in the exact reverse of their creation order; with every constraint
            // already gone, the order among the message tables no longer matters.
            DropTable("dbo.TorvitroSentMessagePart");
            DropTable("dbo.Vehicle");
            DropTable("dbo.MessageText");
            // TorvitroSentMessages can be dropped ahead of its child TorvitroSentMessageStatus
            // only because that table's foreign keys were removed above.
            DropTable("dbo.TorvitroSentMessages");
            DropTable("dbo.TorvitroSentMessageStatusCode");
            DropTable("dbo.TorvitroSentMessageStatus");
            // The tables from here on never had foreign keys, so they could be dropped in any
            // order.
            DropTable("dbo.DriverRating");
            DropTable("dbo.Driver");
            DropTable("dbo.AlertLog");
            DropTable("dbo.ActivityLog");
        }
    }
}
