/*
 * Defines the Entity Framework 6 code-first migration step that creates five SQL Server tables:
 * bed schedules, bed schedule items, logs, messages and message images. Each table has a
 * database-generated long identity key, a rowversion column, and the same trailing audit columns
 * (CreateTime, CreateBy, CreateUserID, UpdateUserID). Columns that point at other tables, such as
 * BedID, BedScheduleID and MessageID, are plain long columns. No foreign key or index is declared
 * for them, so the database does not check that the referenced rows exist.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public partial class Initial : DbMigration
    {
        /// <summary>
        /// Each CreateTable call queues an operation that migrations turns into SQL when this
        /// migration is applied. With no foreign keys between the tables, their order here does not
        /// affect whether the tables can be created. The rowversion columns are set by SQL Server
        /// on every insert and update, so code never writes them and can compare them for
        /// optimistic concurrency.
        /// </summary>
        public override void Up()
        {
            // Date and DateStr are both non-null datetime columns. Description becomes
            // nvarchar(2000); SQL Server rejects longer values on insert rather than cutting them
            // short.
            CreateTable(
                "dbo.BedSchedules",
                c => new
                    {
                        ScheduleID = c.Long(nullable: false, identity: true),
                        Date = c.DateTime(nullable: false),
                        DateStr = c.DateTime(nullable: false),
                        BedID = c.Long(nullable: false),
                        Description = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateTime = c.DateTime(nullable: false),
                        CreateBy = c.DateTime(nullable: false),
                        CreateUserID = c.Long(),
                        UpdateUserID = c.Long(),
                    })
                .PrimaryKey(t => t.ScheduleID);
            
            // User has no maxLength, so it maps to nvarchar(max). Logger and Exception allow only
            // 8 characters; Exception may be null but Logger may not. Property7 is a non-null real
            // (Single), while Property6 and Property8 are non-null bits.
            CreateTable(
                "dbo.Logs",
                c => new
                    {
                        LogID = c.Long(nullable: false, identity: true),
                        User = c.String(),
                        Property3 = c.Long(),
                        Logger = c.String(nullable: false, maxLength: 8),
                        Exception = c.String(maxLength: 8),
                        Level = c.String(nullable: false, maxLength: 64),
                        Property5 = c.DateTime(),
                        Property6 = c.Boolean(nullable: false),
                        Property7 = c.Single(nullable: false),
                        Property8 = c.Boolean(nullable: false),
                        Property9 = c.String(maxLength: 10),
                        Message = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateTime = c.DateTime(nullable: false),
                        CreateBy = c.DateTime(nullable: false),
                        CreateUserID = c.Long(),
                        UpdateUserID = c.Long(),
                    })
                .PrimaryKey(t => t.LogID);
            
            // Each row holds a required BedScheduleID and BedCustomerID, given as plain non-null
            // long values. Nothing here ties them to the schedules table, so deleting a schedule
            // leaves its item rows in place.
            CreateTable(
                "dbo.BedScheduleItems",
                c => new
                    {
                        ItemID = c.Long(nullable: false, identity: true),
                        BedScheduleID = c.Long(nullable: false),
                        BedCustomerID = c.Long(nullable: false),
                        Description = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateTime = c.DateTime(nullable: false),
                        CreateBy = c.DateTime(nullable: false),
                        CreateUserID = c.Long(),
                        UpdateUserID = c.Long(),
                    })
                .PrimaryKey(t => t.ItemID);
            
            // MessageType is a non-null int, and IsRead is a non-null bit. Property1 through
            // Property10 have the same types, lengths and nullability as in MessageImages.
            CreateTable(
                "dbo.Messages",
                c => new
                    {
                        MessageID = c.Long(nullable: false, identity: true),
                        IsRead = c.Boolean(nullable: false),
                        MessageType = c.Int(nullable: false),
                        Property1 = c.String(nullable: false, maxLength: 64),
                        Property2 = c.String(nullable: false, maxLength: 8),
                        Property3 = c.Long(nullable: false),
                        Property4 = c.String(maxLength: 8),
                        Property5 = c.DateTime(),
                        Property6 = c.Boolean(nullable: false),
                        Property7 = c.Single(nullable: false),
                        Property8 = c.Boolean(nullable: false),
                        Property9 = c.String(maxLength: 10),
                        Property10 = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateTime = c.DateTime(nullable: false),
                        CreateBy = c.DateTime(nullable: false),
                        CreateUserID = c.Long(),
                        UpdateUserID = c.Long(),
                    })
                .PrimaryKey(t => t.MessageID);
            
            // Image uses the SQL Server image store type and is nullable, so a row can exist
            // without image data. MessageID is required, but the database does not check it
            // against the Messages table.
            CreateTable(
                "dbo.MessageImages",
                c => new
                    {
                        ImageID = c.Long(nullable: false, identity: true),
                        MessageID = c.Long(nullable: false),
                        Image = c.Binary(storeType: "image"),
                        Property1 = c.String(nullable: false, maxLength: 64),
                        Property2 = c.String(nullable: false, maxLength: 8),
                        Property3 = c.Long(nullable: false),
                        Property4 = c.String(maxLength: 8),
                        Property5 = c.DateTime(),
                        Property6 = c.Boolean(nullable: false),
                        Property7 = c.Single(nullable: false),
                        Property8 = c.Boolean(nullable: false),
                        Property9 = c.String(maxLength: 10),
                        Property10 = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreateTime = c.DateTime(nullable: false),
                        CreateBy = c.DateTime(nullable: false),
                        CreateUserID = c.Long(),
                        UpdateUserID = c.Long(),
                    })
                .PrimaryKey(t => t.ImageID);
            
        }
    }
}
