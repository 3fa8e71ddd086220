/*
 * Defines an Entity Framework code-first migration that creates four tables for ports, tanks,
 * transactions and bridge queues, and removes them again. Up creates the tables in dependency
 * order, so that each foreign key's target exists before the table that references it: Ports
 * before Transactions, and Transactions before BridgeQueues. Down walks the same chain backwards,
 * removing constraints and indexes before tables. Every table carries the same bookkeeping
 * columns: a rowversion stamp, created and modified datetimes, and a nullable EntityState.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class Initial : DbMigration
    {
        /// <summary>
        /// Runs when the database is migrated forward to this migration. Each CreateTable call only
        /// builds a table definition, and the keys, foreign keys and indexes chained onto it are
        /// applied to that same table.
        /// </summary>
        public override void Up()
        {
            // PortID is an identity key, so the database assigns it on insert. RowVersion is a
            // rowversion column that SQL Server updates itself on every insert and update, which
            // Entity Framework can compare to detect concurrent edits. Amount here is text of up
            // to 8 characters, unlike the decimal Amount columns in the other tables.
            CreateTable(
                "dbo.Ports",
                c => new
                    {
                        PortID = c.Long(nullable: false, identity: true),
                        PortName = c.String(nullable: false, maxLength: 64),
                        PortNumber = c.String(nullable: false, maxLength: 8),
                        Removed = c.Long(nullable: false),
                        Amount = c.String(maxLength: 8),
                        ReceivedDatetime = c.DateTime(),
                        UseInTransaction = c.Boolean(nullable: false),
                        Litres = c.Single(nullable: false),
                        SendToFDP = c.Boolean(nullable: false),
                        VoucherNo = c.String(maxLength: 10),
                        VoucherHotline = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDatetime = c.DateTime(nullable: false),
                        ModifiedDatetime = c.DateTime(nullable: false),
                        EntityState = c.Long(),
                        OfflineID = c.Long(),
                    })
                .PrimaryKey(t => t.PortID);
            
            // Tanks has no foreign keys in either direction, so it can be created or dropped at
            // any point in the sequence. It has both a required OfflineID and a nullable
            // OfflineID1, and neither is tied to another table. TotalCapasity uses decimal(18,2),
            // which holds values such as 12345.67.
            CreateTable(
                "dbo.Tanks",
                c => new
                    {
                        TankID = c.Long(nullable: false, identity: true),
                        TankName = c.String(),
                        ProductID = c.Int(nullable: false),
                        TotalCapasity = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Removed = c.Long(),
                        OfflineID = c.Long(nullable: false),
                        TankStatus = c.String(maxLength: 20),
                        EasypayID = c.Boolean(nullable: false),
                        SiteID = c.Long(),
                        GradeId = c.Long(),
                        TankDescription = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDatetime = c.DateTime(nullable: false),
                        ModifiedDatetime = c.DateTime(nullable: false),
                        EntityState = c.Long(),
                        OfflineID1 = c.Long(),
                    })
                .PrimaryKey(t => t.TankID);
            
            // The foreign key to Ports is on the nullable PortID1, not on the required PortID.
            // PortID is therefore an ordinary column that the database does not check against
            // Ports. An index is built on PortID1 so that lookups through the relationship do not
            // scan the table.
            CreateTable(
                "dbo.Transactions",
                c => new
                    {
                        TransactionId = c.Long(nullable: false, identity: true),
                        SalesID = c.Long(nullable: false),
                        SalesDate = c.DateTime(nullable: false),
                        dtPaid = c.DateTime(nullable: false),
                        PreviousBalanceInLitres = c.Long(),
                        BalanceInLitres = c.Long(),
                        IsEasyDelivery = c.Boolean(nullable: false),
                        PaymentType = c.Int(nullable: false),
                        OfflineID = c.Long(),
                        PortID = c.Long(nullable: false),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        MPEasypayRefID = c.String(),
                        OutletID = c.Int(nullable: false),
                        Balance = c.Decimal(nullable: false, precision: 18, scale: 2),
                        SendToFDP = c.Boolean(nullable: false),
                        TransactionDescription = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDatetime = c.DateTime(nullable: false),
                        ModifiedDatetime = c.DateTime(nullable: false),
                        EntityState = c.Long(),
                        PortID1 = c.Long(),
                    })
                .PrimaryKey(t => t.TransactionId)
                .ForeignKey("dbo.Ports", t => t.PortID1)
                .Index(t => t.PortID1);
            
            // Must run after Transactions exists, because its foreign key on TransactionId1 points
            // there. TransactionId, which is nullable, has no constraint of its own.
            CreateTable(
                "dbo.BridgeQueues",
                c => new
                    {
                        BridgeQueueID = c.Long(nullable: false, identity: true),
                        NozzleId = c.Long(nullable: false),
                        TransactionId = c.Long(),
                        IPAddress = c.String(),
                        OfflineID = c.Long(),
                        IsAvaialable = c.Boolean(nullable: false),
                        NozzleStatus = c.Int(nullable: false),
                        Amount = c.Decimal(nullable: false, precision: 18, scale: 2),
                        Description = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDatetime = c.DateTime(nullable: false),
                        ModifiedDatetime = c.DateTime(nullable: false),
                        EntityState = c.Long(),
                        TransactionId1 = c.Long(),
                    })
                .PrimaryKey(t => t.BridgeQueueID)
                .ForeignKey("dbo.Transactions", t => t.TransactionId1)
                .Index(t => t.TransactionId1);
            
        }
        
        /// <summary>
        /// Reverses Up so that the schema returns to its state before this migration.
        /// </summary>
        public override void Down()
        {
            // Foreign keys are dropped first because SQL Server will not drop a table that another
            // table's foreign key still references.
            DropForeignKey("dbo.BridgeQueues", "TransactionId1", "dbo.Transactions");
            DropForeignKey("dbo.Transactions", "PortID1", "dbo.Ports");
            // These indexes were created together with the foreign keys, so they are dropped only
            // after those keys are gone.
            DropIndex("dbo.BridgeQueues", new[] { "TransactionId1" });
            DropIndex("dbo.Transactions", new[] { "PortID1" });
            // Tables are dropped in the reverse of their creation order, from referencing table to
            // referenced table.
            DropTable("dbo.BridgeQueues");
            DropTable("dbo.Transactions");
            DropTable("dbo.Tanks");
            DropTable("dbo.Ports");
        }
    }
}
