/*
 * Creates and removes the database schema for an initial Entity Framework 6 code-first migration.
 * Its partial counterpart supplies the migration Id and reads the Target model snapshot from
 * resources, and its null Source marks it as the first migration. Up creates four tables, and Down
 * drops the same four in reverse order. In every table Oid is a long identity primary key, and Tag
 * is a rowversion column that SQL Server stamps on each write.
 */
namespace Torvitro.HMS.DAL.EF.Migrations
{
    using System;
    using System.Data.Entity.Migrations;
    
    public sealed partial class Initial : DbMigration
    {
        /// <summary>
        /// Runs when the database is moved forward past this migration. It issues one CREATE TABLE
        /// per call, and the calls do not depend on each other. The Oid and ID columns that refer
        /// to other rows are plain long values; no foreign key or index is declared, so the
        /// database does not check those links.
        /// </summary>
        public override void Up()
        {
            // Password and PinCode allow at most 8 characters and Username at most 64. SQL Server
            // rejects a longer value on insert rather than trimming it. MaxDiscount maps to a
            // single-precision real column.
            CreateTable(
                "dbo.Attendants",
                c => new
                    {
                        Oid = c.Long(nullable: false, identity: true),
                        CompanyInfoOid = c.Long(),
                        CompanyInfoID = c.Long(nullable: false),
                        AttendantCardNo = c.Int(nullable: false),
                        DepartmentID = c.Long(nullable: false),
                        Username = c.String(nullable: false, maxLength: 64),
                        Password = c.String(nullable: false, maxLength: 8),
                        UserGroupID = c.Long(nullable: false),
                        PinCode = c.String(maxLength: 8),
                        LastLoginTime = c.DateTime(),
                        IsAdministrator = c.Boolean(nullable: false),
                        MaxDiscount = c.Single(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        Language = c.String(maxLength: 10),
                        Privileges = c.String(maxLength: 2000),
                        Tag = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        StartTime = c.DateTime(nullable: false),
                        EndTime = c.DateTime(nullable: false),
                        UserGroupInfoOid = c.Long(),
                        UserInfoOid = c.Long(),
                    })
                .PrimaryKey(t => t.Oid);
            
            // Name has no maxLength, so it becomes an unbounded nvarchar(max) column, while the
            // other string columns keep fixed limits. Tag is marked as a timestamp, so Entity
            // Framework compares it on update and reports a concurrency conflict when another
            // writer changed the row first.
            CreateTable(
                "dbo.CompanyInfoes",
                c => new
                    {
                        Oid = c.Long(nullable: false, identity: true),
                        CardNo = c.Int(nullable: false),
                        Name = c.String(nullable: false),
                        Password = c.String(nullable: false, maxLength: 8),
                        PinCode = c.String(maxLength: 8),
                        Username = c.String(nullable: false, maxLength: 64),
                        LastLoginTime = c.DateTime(),
                        IsAdministrator = c.Boolean(nullable: false),
                        MaxDiscount = c.Single(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        Language = c.String(maxLength: 10),
                        Privileges = c.String(maxLength: 2000),
                        Tag = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        StartTime = c.DateTime(nullable: false),
                        EndTime = c.DateTime(nullable: false),
                        UserGroupInfoOid = c.Long(),
                        UserInfoOid = c.Long(),
                    })
                .PrimaryKey(t => t.Oid);
            
            // StartTime and EndTime are non-null datetime columns. By default Entity Framework 6
            // maps them to SQL datetime, which starts at the year 1753, so an unset
            // DateTime.MinValue fails on save.
            CreateTable(
                "dbo.SqlRdbSyncWorks",
                c => new
                    {
                        Oid = c.Long(nullable: false, identity: true),
                        Username = c.String(nullable: false, maxLength: 64),
                        Password = c.String(nullable: false, maxLength: 8),
                        UserGroupID = c.Long(nullable: false),
                        PinCode = c.String(maxLength: 8),
                        LastLoginTime = c.DateTime(),
                        IsAdministrator = c.Boolean(nullable: false),
                        MaxDiscount = c.Single(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        Language = c.String(maxLength: 10),
                        Privileges = c.String(maxLength: 2000),
                        Tag = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        StartTime = c.DateTime(nullable: false),
                        EndTime = c.DateTime(nullable: false),
                        UserGroupInfoOid = c.Long(),
                        UserInfoOid = c.Long(),
                    })
                .PrimaryKey(t => t.Oid);
            
            // Adds IsLocked and CardNo to the same set of account-style columns that the other
            // tables carry.
            CreateTable(
                "dbo.UserGroupInfoes",
                c => new
                    {
                        Oid = c.Long(nullable: false, identity: true),
                        IsLocked = c.Boolean(nullable: false),
                        CardNo = c.Int(nullable: false),
                        Username = c.String(nullable: false, maxLength: 64),
                        Password = c.String(nullable: false, maxLength: 8),
                        UserGroupID = c.Long(nullable: false),
                        PinCode = c.String(maxLength: 8),
                        LastLoginTime = c.DateTime(),
                        IsAdministrator = c.Boolean(nullable: false),
                        MaxDiscount = c.Single(nullable: false),
                        IsActive = c.Boolean(nullable: false),
                        Language = c.String(maxLength: 10),
                        Privileges = c.String(maxLength: 2000),
                        Tag = c.Binary(nullable: false, fixedLength: true, timestamp: true, storeType: "rowversion"),
                        StartTime = c.DateTime(nullable: false),
                        EndTime = c.DateTime(nullable: false),
                        UserGroupInfoOid = c.Long(),
                        UserInfoOid = c.Long(),
                    })
                .PrimaryKey(t => t.Oid);
            
        }
        
        /// <summary>
        /// Reverses Up when the database is rolled back before this migration, deleting the four
        /// tables and all of their rows.
        /// </summary>
        public override void Down()
        {
            // Drops the tables in the reverse of their creation order. No constraints link the
            // tables, so the order is not forced by the schema.
            DropTable("dbo.UserGroupInfoes");
            DropTable("dbo.SqlRdbSyncWorks");
            DropTable("dbo.CompanyInfoes");
            DropTable("dbo.Attendants");
        }
    }
}
