/*
 * Creates five tables in the dba schema when this migration is applied forward: connection
 * strings, plus the events, sessions, settings and links that hang off them. Each table gets a
 * long identity primary key, a rowversion Timestamp column that SQL Server fills and changes
 * itself on every insert and update, required UTC created and modified dates, and optional
 * OrdinalID and ActualConnectionGroupID columns. Rows refer to one another only through plain ID
 * columns. These CreateTable calls declare primary keys but no foreign keys, so the database does
 * not check those references.
 */
using System;
using System.Data.Entity.Migrations;

namespace Torvitro.HMS.DAL.EF.Migrations
{
    public sealed partial class Initial : DbMigration
    {
        /// <summary>
        /// Each CreateTable call queues a create operation that Entity Framework turns into SQL for
        /// the target database when the migration runs.
        /// </summary>
        public override void Up()
        {
            // Event rows point at a connection string through ActualConnectionStringID and at a
            // parent event through PrntActualConnectionEventID. Both are non-nullable, so every
            // insert must supply a number even when there is no parent. EventName has no maxLength
            // and so becomes nvarchar(max) on SQL Server, while Description is capped at 2000
            // characters.
            CreateTable(
                "dba.ActualConnectionEvent",
                c => new
                    {
                        ActualConnectionEventID = c.Long(nullable: false, identity: true),
                        ConnectionID = c.Int(nullable: false),
                        EventDateUTC = c.DateTime(nullable: false),
                        EventName = c.String(),
                        EventTypeID = c.Int(nullable: false),
                        ActualConnectionStringID = c.Long(nullable: false),
                        PrntActualConnectionEventID = c.Long(nullable: false),
                        Description = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateUTC = c.DateTime(nullable: false),
                        ModifiedDateUTC = c.DateTime(nullable: false),
                        OrdinalID = c.Long(),
                        ActualConnectionGroupID = c.Long(),
                    })
                .PrimaryKey(t => t.ActualConnectionEventID);

            // Holds the connection text itself, up to 2000 characters in ConnectionString. The
            // parent and child IDs are both required here, unlike the nullable parent columns of
            // the session and setting tables.
            CreateTable(
                "dba.ActualConnectionString",
                c => new
                    {
                        ActualConnectionStringID = c.Long(nullable: false, identity: true),
                        ConnectionID = c.Int(nullable: false),
                        ChildActualConnectionStringID = c.Long(nullable: false),
                        PrntActualConnectionStringID = c.Long(nullable: false),
                        ConnectionName = c.String(),
                        ConnectionString = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateUTC = c.DateTime(nullable: false),
                        ModifiedDateUTC = c.DateTime(nullable: false),
                        OrdinalID = c.Long(),
                        ActualConnectionGroupID = c.Long(),
                    })
                .PrimaryKey(t => t.ActualConnectionStringID);

            // A session may point at a connection string or an event, so both of those IDs and the
            // parent ID are nullable. ChildActualConnectionSessionID, however, must be given on
            // every row.
            CreateTable(
                "dba.ActualConnectionSession",
                c => new
                    {
                        ActualConnectionSessionID = c.Long(nullable: false, identity: true),
                        ConnectionID = c.Int(nullable: false),
                        SessionDateUTC = c.DateTime(nullable: false),
                        ActualConnectionStringID = c.Long(),
                        ActualConnectionEventID = c.Long(),
                        PrntActualConnectionSessionID = c.Long(),
                        SessionName = c.String(),
                        SessionTypeID = c.Int(nullable: false),
                        ChildActualConnectionSessionID = c.Long(nullable: false),
                        Description = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateUTC = c.DateTime(nullable: false),
                        ModifiedDateUTC = c.DateTime(nullable: false),
                        OrdinalID = c.Long(),
                        ActualConnectionGroupID = c.Long(),
                    })
                .PrimaryKey(t => t.ActualConnectionSessionID);

            // Settings are the only table with a required TenantID, and SettingName must also be
            // present. SettingCode allows at most 20 characters, and IsEnabled must be set on
            // every row. A setting can point at a string, an event or a session, and each of those
            // IDs is optional.
            CreateTable(
                "dba.ActualConnectionSetting",
                c => new
                    {
                        ActualConnectionSettingID = c.Long(nullable: false, identity: true),
                        SettingName = c.String(nullable: false),
                        SettingValue = c.String(),
                        ActualConnectionStringID = c.Long(),
                        ActualConnectionEventID = c.Long(),
                        ActualConnectionSessionID = c.Long(),
                        IsEnabled = c.Boolean(nullable: false),
                        PrntActualConnectionSettingID = c.Long(),
                        ChildActualConnectionSettingID = c.Long(),
                        SettingCode = c.String(maxLength: 20),
                        TenantID = c.Long(nullable: false),
                        Description = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateUTC = c.DateTime(nullable: false),
                        ModifiedDateUTC = c.DateTime(nullable: false),
                        OrdinalID = c.Long(),
                        ActualConnectionGroupID = c.Long(),
                    })
                .PrimaryKey(t => t.ActualConnectionSettingID);

            // Joins a setting to a connection string, both required, with an optional session.
            // Only the LinkID key is unique, so nothing in these calls stops the same string and
            // setting pair from being linked twice.
            CreateTable(
                "dba.ActualConnectionLink",
                c => new
                    {
                        ActualConnectionLinkID = c.Long(nullable: false, identity: true),
                        ActualConnectionStringID = c.Long(nullable: false),
                        ActualConnectionSettingID = c.Long(nullable: false),
                        ActualConnectionSessionID = c.Long(),
                        Description = c.String(maxLength: 2000),
                        Timestamp = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        CreatedDateUTC = c.DateTime(nullable: false),
                        ModifiedDateUTC = c.DateTime(nullable: false),
                        OrdinalID = c.Long(),
                        ActualConnectionGroupID = c.Long(),
                    })
                .PrimaryKey(t => t.ActualConnectionLinkID);
        }
    }
}
