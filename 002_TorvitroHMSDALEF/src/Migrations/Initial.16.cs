/*
 * Builds the initial database schema by creating six SQL Server tables when the migration is
 * applied through Up. Each CreateTable call describes its columns with a builder lambda and then
 * makes ID the primary key. No foreign keys or indexes are set, so the calls do not depend on one
 * another's order. Three tables share the order column set and two share the order item column
 * set.
 */
using System;
using System.Data.Entity.Migrations;
using System.Data.Entity.Migrations.Infrastructure;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    public sealed partial class Initial : DbMigration, IMigrationMetadata
    {
        /// <summary>
        /// Each CreateTable emits one CREATE TABLE statement. Applying this to a database that
        /// already holds any of these tables fails at that statement.
        /// </summary>
        public override void Up()
        {
            // RowVersion is a rowversion column that SQL Server sets itself on every insert and
            // update, so inserts must not supply a value for it. EntryDate and ModifyDate are
            // required datetime columns, so a default DateTime.MinValue falls outside the SQL
            // Server datetime range and is rejected on insert. OrderDate and WaitingTime are
            // nullable long columns, not date types.
            CreateTable(
                "dbo.Orders",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        OrderNumber = c.Long(nullable: false),
                        OrderReference = c.Long(nullable: false),
                        ExternalOrderNumber = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        EntryDate = c.DateTime(nullable: false),
                        ModifyDate = c.DateTime(nullable: false),
                        OrderDate = c.Long(),
                        WaitingTime = c.Long(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Weights are held in three types here: OrderNetWeight as a required long,
            // WeighbridgeNetWeight as text of at most 8 characters, and WeighedWeight as a
            // required single-precision real. ObjectClientOwnerID and ObjectClientDestinationID
            // are plain nullable longs with no constraint set here.
            CreateTable(
                "dbo.OrderItems",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        ProductCode = c.String(nullable: false, maxLength: 64),
                        ProductName = c.String(nullable: false, maxLength: 8),
                        OrderNetWeight = c.Long(nullable: false),
                        WeighbridgeNetWeight = c.String(maxLength: 8),
                        DepartureDate = c.DateTime(),
                        DispatchPlanned = c.Boolean(nullable: false),
                        WeighedWeight = c.Single(nullable: false),
                        IsWeighed = c.Boolean(nullable: false),
                        OrderStatus = c.String(maxLength: 10),
                        LoadNote = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        EntryDateTime = c.DateTime(nullable: false),
                        ModifyDateTime = c.DateTime(nullable: false),
                        ObjectClientOwnerID = c.Long(),
                        ObjectClientDestinationID = c.Long(),
                    })
                .PrimaryKey(t => t.ID);
            
            // OrderItemID is required, but no foreign key is declared, so the database does not
            // check that it matches a dbo.OrderItems row. The table has both EntryDate/ModifyDate
            // and EntryDateTime/ModifyDateTime pairs, and all four are required.
            CreateTable(
                "dbo.PlannedItems",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        EntryDate = c.DateTime(nullable: false),
                        ModifyDate = c.DateTime(nullable: false),
                        BirthYear = c.Long(),
                        BirthMonth = c.Long(),
                        OrderItemID = c.Long(nullable: false),
                        PlanNote = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        EntryDateTime = c.DateTime(nullable: false),
                        ModifyDateTime = c.DateTime(nullable: false),
                        ObjectUserID = c.Long(),
                        PlanReference = c.Long(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Repeats the OrderItems columns one for one, so the values of an OrderItems row fit
            // here column by column. A change to either definition needs the same change in the
            // other to keep that true. Because ID is its own identity, a row inserted from
            // OrderItems gets a new ID unless IDENTITY_INSERT is on.
            CreateTable(
                "dbo.OrderItemHistories",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        ProductCode = c.String(nullable: false, maxLength: 64),
                        ProductName = c.String(nullable: false, maxLength: 8),
                        OrderNetWeight = c.Long(nullable: false),
                        WeighbridgeNetWeight = c.String(maxLength: 8),
                        DepartureDate = c.DateTime(),
                        DispatchPlanned = c.Boolean(nullable: false),
                        WeighedWeight = c.Single(nullable: false),
                        IsWeighed = c.Boolean(nullable: false),
                        OrderStatus = c.String(maxLength: 10),
                        LoadNote = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        EntryDateTime = c.DateTime(nullable: false),
                        ModifyDateTime = c.DateTime(nullable: false),
                        ObjectClientOwnerID = c.Long(),
                        ObjectClientDestinationID = c.Long(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Has exactly the Orders column set, with its own identity ID and its own rowversion,
            // so copied rows get fresh values for both.
            CreateTable(
                "dbo.OrderArchives",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        OrderNumber = c.Long(nullable: false),
                        OrderReference = c.Long(nullable: false),
                        ExternalOrderNumber = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        EntryDate = c.DateTime(nullable: false),
                        ModifyDate = c.DateTime(nullable: false),
                        OrderDate = c.Long(),
                        WaitingTime = c.Long(),
                    })
                .PrimaryKey(t => t.ID);
            
            // Also mirrors Orders. OrderNumber and OrderReference are required here too, so each
            // template row must supply both.
            CreateTable(
                "dbo.OrderTemplates",
                c => new
                    {
                        ID = c.Long(nullable: false, identity: true),
                        OrderNumber = c.Long(nullable: false),
                        OrderReference = c.Long(nullable: false),
                        ExternalOrderNumber = c.String(maxLength: 2000),
                        RowVersion = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        EntryDate = c.DateTime(nullable: false),
                        ModifyDate = c.DateTime(nullable: false),
                        OrderDate = c.Long(),
                        WaitingTime = c.Long(),
                    })
                .PrimaryKey(t => t.ID);
            
        }
    }
}
